// 后台页面共用的脚本：页面类注册的 alertmsg(提示, 转到的地址)，按钮的确认与检查
function alertmsg(msg, url) { alert(msg); if (url) location.href = url; }
function del() { return confirm("确定删除选中的信息吗？"); }
// 列表（GridView）行的鼠标移入、移出：移入时加亮该行
function __XY_GV_Row_MouseOver(row) { row.style.backgroundColor = "#eef"; }
function __XY_GV_Row_MouseOut(row) { row.style.backgroundColor = ""; }
function checkall(box) {
  var inputs = document.getElementsByTagName("input");
  for (var i = 0; i < inputs.length; i++) if (inputs[i].type == "checkbox" && inputs[i].id.indexOf("chkExport") >= 0) inputs[i].checked = box.checked;
}
// 提交前的检查：ids 中页面上有的输入框（按 id，没有时按 name）须已填写、合 pattern（省略时只须非空），否则提示 msg 并停止提交
function check(ids, msg, pattern) {
  for (var i = 0; i < ids.length; i++) {
    var box = document.getElementById(ids[i]) || document.getElementsByName(ids[i])[0];
    if (box && !(pattern || /\S/).test(box.value)) { alert(msg); box.focus(); return false; }
  }
  return true;
}
var NUMBER = /^\s*\d+(\.\d+)?\s*$/, INTEGER = /^\s*-?\d+\s*$/;
// 类别页（招商、加工、服务、展会、广告位）的类别名称
function Input() { return check(["tbitname", "tbmtname", "tbstname", "tbctname", "tbadtypename"], "请填写类别名称"); }
// 工种的添加与修改
function postadd() { return check(["txtName"], "请填写工种名称"); }
function postedit() { return check(["Textbox1"], "请填写工种名称"); }
// 不规则新闻的第一条标题
function addanomulynews() { return check(["anomulynewstitle"], "请填写新闻标题"); }
// 诚信值与虚拟币：说明以外的各项为整数（空的存为 0）
function faithset() {
  var ids = [], boxes = document.querySelectorAll("input[type=text]");
  for (var i = 0; i < boxes.length; i++) if (!/mark$/.test(boxes[i].id)) ids.push(boxes[i].id);
  return check(ids, "请填写整数", /^(\s*-?\d+\s*)?$/);
}
// 上传的图片
function addinput() { return check(["FileUpload"], "请选择要上传的图片"); }
// 关键字的添加与修改（修改须先在列表中选一个关键字）
function validateAdd() { return check(["tbname"], "请填写关键字"); }
function validateUpdate() {
  var id = document.getElementById("KIID");
  if (id && (id.value == "" || id.value == "0")) { alert("请先在列表中选择要修改的关键字"); return false; }
  return check(["tbupdate"], "请填写关键字");
}
// 竞价批次：标题、时段须填写，底价、一口价为数字，每次加价为整数
function ValidateKwPost() {
  return check(["tbkwtitle"], "请填写标题") && check(["tbbaseprice", "tbfiexdprice"], "底价和一口价须为数字", NUMBER)
    && check(["tbaddmin", "tbaddmax"], "每次加价须为整数", INTEGER)
    && check(["begintime", "endtime", "puttime", "putendtime"], "请填写竞价时段和投放时段");
}
