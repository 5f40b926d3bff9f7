// 信息详细页与商铺页的脚本（search/sell、search/buy、shop/contact、shop/job 引用）

// 页面载入时取点击数：访问的信息（module 为 company 时，flag 为空表示商铺本身，job 为招聘信息）点击数加一，
// add 为 '0' 时只取不加；/Common/webservice.ashx?AC=xy005 返回点击数，写入页面中 id 为 clicknum 的元素
function GetClickNum(module, flag, id, uid, add) {
    var x = new XMLHttpRequest();
    x.open("GET", "/Common/webservice.ashx?AC=xy005&module=" + encodeURIComponent(module) + "&flag=" + encodeURIComponent(flag)
        + "&id=" + encodeURIComponent(id) + "&uid=" + encodeURIComponent(uid) + "&add=" + (add === "0" ? "0" : "1"), true);
    x.onload = function () {
        var e = document.getElementById("clicknum");
        if (e && x.status == 200) e.innerHTML = x.responseText;
    };
    x.send();
}

// 事件 name 发生时要运行的脚本：attachScript 记下，事件的函数（如 LoginUpdate）依次运行
var attachedScripts = {};
function attachScript(name, script) {
    (attachedScripts[name] = attachedScripts[name] || []).push(script);
}

// 访客在本页登录之后：运行为 LoginUpdate 记下的脚本
function LoginUpdate() {
    var s = attachedScripts.LoginUpdate || [];
    for (var i = 0; i < s.length; i++) new Function(s[i])();
}
