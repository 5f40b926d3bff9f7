// 后台页面共用的脚本：页面类注册的 alertmsg(提示, 转到的地址)，按钮的确认与检查
function alertmsg(msg, url) { alert(msg); if (url) location.href = url; }
function del() { return confirm("确定删除选中的信息吗？"); }
function checkall(box) {
  var inputs = document.getElementsByTagName("input");
  for (var i = 0; i < inputs.length; i++) if (inputs[i].type == "checkbox" && inputs[i].id.indexOf("chkExport") >= 0) inputs[i].checked = box.checked;
}
function Input() { return true; }
function postadd() { return true; }
function postedit() { return true; }
function addanomulynews() { return true; }
function faithset() { return true; }
function addinput() { return true; }
