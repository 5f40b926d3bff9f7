// 资讯页面的脚本：收费资讯的确定付费（Showok）与取消（Showno），资讯内容页列出评论（GetDiscuss）

function newsValue(id) {
    var e = document.getElementById(id);
    return e ? e.value : "";
}

// 确定：提交到收费资讯提示页，扣款后回到资讯（newurl），余额不足时转到充值提示
function Showok() {
    var form = document.createElement("form");
    form.method = "post";
    form.action = "/news/redirect.aspx?type=0&nsid=" + encodeURIComponent(newsValue("NID"))
        + "&old=" + encodeURIComponent(newsValue("geturl")) + "&new=" + encodeURIComponent(newsValue("newurl"));
    document.body.appendChild(form);
    document.getElementById("valueinfo").innerHTML = "正在扣款，请稍候……";
    form.submit();
}

// 取消：不付费，回到上一页面
function Showno() {
    location.href = newsValue("geturl") || "/news/";
}

// 把评论页（news/comment.aspx?ns_id=）列出的评论显示在资讯的 #discuss 中
function GetDiscuss() {
    var box = document.getElementById("discuss");
    if (!box) {
        return;
    }
    var xhr = new XMLHttpRequest();
    xhr.open("GET", "/news/comment.aspx?ns_id=" + encodeURIComponent(box.getAttribute("data-nsid")));
    xhr.onload = function () {
        var list = new DOMParser().parseFromString(xhr.responseText, "text/html").getElementById("discusslist");
        if (list) {
            box.innerHTML = list.innerHTML;
        }
    };
    xhr.send();
}
