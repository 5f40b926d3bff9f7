<%@ Page Language="C#" Inherits="xymanage_news_upload" %>
<!DOCTYPE html>
<html><head><title>插入图片</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server" enctype="multipart/form-data">
<p>图片 <input type="file" name="fileData"> <input type="hidden" name="fileName" id="fileName"></p>
<p>宽 <input name="imgWidth" size="4"> 高 <input name="imgHeight" size="4"> 边框 <input name="imgBorder" size="2" value="0"></p>
<p><input type="submit" value="上传" onclick="var f=this.form.fileData.value; this.form.fileName.value=f.substring(f.lastIndexOf('\\')+1);"></p>
</form></body></html>
