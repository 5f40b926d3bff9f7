<%@ Page Language="C#" Inherits="xymanage_basic_PicUpload" %>
<!DOCTYPE html>
<html><head><title>上传图片</title><!-- #include virtual="/inc/admin.inc" -->
<form id="form1" runat="server" enctype="multipart/form-data">
<p>图片 <input type="file" id="FileUpload" runat="server" /><input type="hidden" id="hdpicid" runat="server" value="0" /></p>
<p><asp:Button ID="btadd" runat="server" Text="上传" OnClick="btadd_Click" /></p>
</form></body></html>
