<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="LanraVex.Modules.LanraVexGallery.DesktopModules_LanraVexGallery_Download" %>
