<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="LanraVex.Modules.LanraVexGallery.DesktopModules_LanraVexGallery_Player" %>
<!DOCTYPE html>
<html>
<head>
    <title>LanraVex Gallery Player</title>
    <style type="text/css">
        html, body { margin: 0; height: 100%; background: #000; }
        iframe, img { display: block; border: 0; width: 100%; height: 100%; object-fit: contain; }
    </style>
</head>
<body>
    <iframe id="ifrVideo" runat="server" visible="false" allowfullscreen="allowfullscreen"></iframe>
    <img id="imgPoster" runat="server" visible="false" alt="" />
</body>
</html>
