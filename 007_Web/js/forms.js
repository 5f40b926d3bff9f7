// 表单页面的载入函数：页面类把存储的值写进 pageinfo.OnLoadEvents（<body onload>），
// 这些函数按字段名在表单中选中存储的值；搜索页按查询串填好搜索表单。

// 名为 name 的字段取值 value：单选、复选框选中值相同的一项，下拉框选中值（或文字）相同的选项，其余字段填入值
function setField(name, value) {
    if (value === undefined || value === null) return;
    value = String(value);
    var fields = document.getElementsByName(name);
    for (var i = 0; i < fields.length; i++) {
        var f = fields[i];
        if (f.type == "radio" || f.type == "checkbox") {
            f.checked = f.value == value;
        } else if (f.tagName == "SELECT") {
            for (var j = 0; j < f.options.length; j++) {
                if (f.options[j].value == value || f.options[j].text == value) { f.selectedIndex = j; break; }
            }
        } else if (f.type != "file" && f.type != "submit") {
            f.value = value;
        }
    }
}

// 查询串中的每个参数填入同名的字段
function setFieldsFromQuery() {
    var pairs = location.search.substring(1).split("&");
    for (var i = 0; i < pairs.length; i++) {
        var kv = pairs[i].split("=");
        if (kv[0] == "") continue;
        setField(decodeURIComponent(kv[0]), decodeURIComponent((kv[1] || "").replace(/\+/g, " ")));
    }
}

// user/edituserinfo：性别、供求方向、企业性质
function InitUserInfo(sex, supplyorbuy, character) {
    setField("sext", sex);
    setField("supplyorbuy", supplyorbuy);
    setField("utype", character);
}

// user/edituserinfomore：经营模式、员工人数
function InitUserMoreInfo(mode, employeetotal) {
    setField("modetype", mode);
    setField("employeetotal", employeetotal);
}

// person/individualinfo：性别（1 男，2 女）
function IndividualLoad(sex) {
    setField("sext", sex);
}

// person/resume：毕业时间、学历、工作年限、意向地区（名称显示在 intentadd 处，编号填入 areatypeid）
function Loadresume(gyear, schoolage, jobyear, intentadd, areaid) {
    setField("Gyear", gyear);
    setField("Schoolage", schoolage);
    setField("JobYear", jobyear);
    setField("areatypeid", areaid);
    var area = document.getElementById("intentadd");
    if (area) area.textContent = intentadd;
}

// user/certificateinfo：证书类别
function certificateLoad(type) {
    setField("txttype", type);
}

// user/adv_post：按日期填写时填入截止日期；按天数填写时“有效天数”是在截止日期上延长的天数，留空不变，只提示现在的截止日期
function InitEndDate(date, days) {
    setField("EndDate", date);
    var rad = document.getElementsByName("rad");
    if (rad.length > 0) rad[0].placeholder = "截止 " + date + "（" + days + " 天）";
}

// user/adv_post（招商）：分类、截止日期、信息类型、招商地区（全国或城市）
function getsurrogateproductname(sortid, sortname, enddate, days, infotype, area) {
    setField("hidTypeId", sortid);
    InitEndDate(enddate, days);
    setField("items", infotype);
    setField("rbcity", area == "全国" || area == "" ? "全国" : "");
    setField("city", area == "全国" ? "" : area);
}

// job/list：按查询串填好职位搜索表单
function SetJobSearchDefaultValue() {
    setFieldsFromQuery();
}

// job/resumelist：按查询串填好简历搜索表单
function SetResumeSearchDefaultValue() {
    setFieldsFromQuery();
}

// job/resume：页面上没有简历内容（id="resume" 为空）时，取会员 id 的简历页并填入
function GetResume(id) {
    var box = document.getElementById("resume");
    if (!box || box.innerHTML.replace(/\s/g, "") != "") return;
    var xhr = new XMLHttpRequest();
    xhr.onload = function () {
        var page = document.createElement("div");
        page.innerHTML = xhr.responseText;
        var found = page.querySelector("#resume");
        if (found) box.innerHTML = found.innerHTML;
    };
    xhr.open("GET", "/job/resume.aspx?id=" + encodeURIComponent(id));
    xhr.send();
}
