<%@ Control Language="C#" AutoEventWireup="true" Inherits="LanraVex.Modules.LanraVexGallery.DesktopModules_LanraVexGallery_Controls_ImageCarouselControl" %>
<asp:Panel ID="pnlImageCarousel" runat="server" CssClass="lvg-module">
    <asp:Label ID="lblTGTitle" runat="server" CssClass="lvg-gallery-title" Visible="false" />
    <asp:Label ID="lblTGDescription" runat="server" CssClass="lvg-gallery-description" Visible="false" />
    <div id="ImageCarousel" runat="server">
        <link rel="stylesheet" type="text/css" href="<%= ProtfolioDDMFile %>" />
        <div id="<%= ModulNr %>" class="lvg-carousel <%= imageCarouselCssClass %>" style="width:<%= containerWidth %>">
            <div class="lvg-menu <%= PortfolioMenuType %>" style="background-image:url('<%= PortfolioArrowFile %>')">
                <a href="#" class="lvg-showall"><%= strAll %></a>
                <a href="#" class="lvg-openmedia"><%= strOpenMedia %></a>
            </div>
            <div class="lvg-stage" style="height:<%= GetImageHeightInt() %>px">
                <asp:Repeater ID="repImageCarousel" runat="server" DataSourceID="odsGetOnlyImages">
                    <HeaderTemplate><ul class="lvg-slides"></HeaderTemplate>
                    <ItemTemplate>
                        <li class="lvg-slide" data-pid="<%# Eval("PictureID") %>" data-thumb="<%# GetThumbPath(Eval("FileName"), "tn_") %>" data-lbox="<%# GetLightBoxSize(Eval("MediaType"), Eval("EmbedCode")) %>">
                            <asp:PlaceHolder runat="server" Visible='<%# ToDisplay("image", Eval("MediaType")) %>'>
                                <a class="lvg-link" href="<%# LinkOrLightbox(PortalHome + "/lanravexgallery/" + ModuleId + "/" + Eval("FileName"), Eval("MediaUrl"), Eval("PictureID")) %>" <%# RelLink() == "" ? "" : RelLink() + "]\"" %> target="<%# TargetWin() %>" data-title="<%# Server.HtmlEncode(GetDescription3(Eval("Description"), Eval("PictureID"))) %>" data-download="<%# GetLighboxImageDownURL(Eval("HiresImage"), PortalHome + "/lanravexgallery/" + ModuleId + "/" + Eval("FileName")) %>">
                                    <img src="<%# GetThumbPath(Eval("FileName")) %>" alt="<%# Server.HtmlEncode(GetAlt(Eval("Title"), Eval("PictureID"))) %>" title="<%# Server.HtmlEncode(GetAlt(Eval("Title"), Eval("PictureID"))) %>" width="<%# GetImageWidthInt() %>" height="<%# GetImageHeightInt() %>" />
                                </a>
                                <div class="lvg-text <%# TitleClass(Eval("Title"), Eval("Description"), Eval("PictureID")) %>">
                                    <asp:PlaceHolder runat="server" Visible='<%# TitleToDisplay(Eval("Title"), Eval("PictureID")) %>'><h3 class="lvg-title"><%# ShowTitle(Eval("Title"), Eval("PictureID")) %></h3></asp:PlaceHolder>
                                    <asp:PlaceHolder runat="server" Visible='<%# DescriptionToDisplay(Eval("Description"), Eval("PictureID")) %>'><div class="lvg-description"><%# GetDescription(ShowDescription(Eval("Description"), Eval("PictureID"))) %></div></asp:PlaceHolder>
                                </div>
                            </asp:PlaceHolder>
                            <asp:PlaceHolder runat="server" Visible='<%# ToDisplayVideo("youtu", Eval("MediaType"), Eval("FileExtension")) || ToDisplayHtml5Video("youtu", Eval("MediaType"), Eval("FileExtension")) %>'>
                                <iframe class="lvg-video" src="<%# FixVimeo(Eval("MediaUrl"), "?autoplay=" + myappSettings.PlayOnLoad + "&showinfo=" + myappSettings.InfoButton + "&fs=" + myappSettings.AllowFullscren) %>" width="<%# GetImageWidthInt() %>" height="<%# GetImageHeightInt() %>" frameborder="0" allowfullscreen></iframe>
                            </asp:PlaceHolder>
                            <asp:PlaceHolder runat="server" Visible='<%# ToDisplayVideoFlashMovHtml5("video", Eval("MediaType"), Eval("FileExtension")) %>'>
                                <video class="lvg-video" src="<%# Eval("MediaUrl") %>" poster="<%# GetThumbPath(Eval("FileName")) %>" width="<%# GetImageWidthInt() %>" height="<%# GetImageHeightInt() %>" controls playsinline></video>
                            </asp:PlaceHolder>
                            <asp:PlaceHolder runat="server" Visible='<%# ToDisplayVideoFlow("vimeo", Eval("MediaType"), Eval("FileExtension"), "VideoPlayer") %>'>
                                <iframe class="lvg-video" src="<%# FixVimeo(Eval("MediaUrl"), "?autoplay=" + myappSettings.PlayOnLoad + "&title=" + myappSettings.InfoButton + "&fullscreen=" + myappSettings.AllowFullscren) %>" <%# RepNames(Eval("MediaType"), Eval("EmbedCode")) %>" frameborder="0" allowfullscreen></iframe>
                            </asp:PlaceHolder>
                            <asp:PlaceHolder runat="server" Visible='<%# ToDisplayVideoFlow("vimeo", Eval("MediaType"), Eval("FileExtension"), "FlowPlayer") %>'>
                                <div <%# RepNamesFlow(Eval("MediaType"), Eval("EmbedCode")) %>px;"><%# RepVidNames(Eval("MediaType"), Eval("EmbedCode")) %></div>
                            </asp:PlaceHolder>
                            <asp:PlaceHolder runat="server" Visible='<%# ToDisplayVideoFlashMov("video", Eval("MediaType"), Eval("FileExtension")) %>'>
                                <div class="flowplayer"><video src="<%# Eval("MediaUrl") %>" width="<%# GetImageWidthInt() %>" height="<%# GetImageHeightInt() %>" controls></video></div>
                            </asp:PlaceHolder>
                            <asp:PlaceHolder runat="server" Visible='<%# ToDisplayHtml5Video("vimeo", Eval("MediaType"), Eval("FileExtension")) %>'>
                                <%# Eval("EmbedCode") %>
                            </asp:PlaceHolder>
                            <asp:PlaceHolder runat="server" Visible='<%# !ToDisplay("image", Eval("MediaType")) %>'>
                                <div class="lvg-text <%# TitleClass(Eval("Title"), Eval("Description")) %>">
                                    <asp:PlaceHolder runat="server" Visible='<%# TitleToDisplay(Eval("Title")) %>'><h3 class="lvg-title"><%# Eval("Title") %></h3></asp:PlaceHolder>
                                    <asp:PlaceHolder runat="server" Visible='<%# DescriptionToDisplay(Eval("Description")) %>'><div class="lvg-description"><%# GetDescription(Eval("Description")) %></div></asp:PlaceHolder>
                                </div>
                            </asp:PlaceHolder>
                            <asp:PlaceHolder runat="server" Visible='<%# GetDescription2(Eval("Description")) != "" %>'>
                                <span class="lvg-info" title="<%# Server.HtmlEncode(GetDescription2(Eval("Description"))) %>">i</span>
                            </asp:PlaceHolder>
                            <asp:PlaceHolder runat="server" Visible='<%# GetDownloadVisible(Eval("HiresImage")) %>'>
                                <a class="lvg-download" href="<%# GetImageDownURL(Eval("HiresImage"), PortalHome + "/lanravexgallery/" + ModuleId + "/" + Eval("FileName")) %>"><%# strDownloadImage %></a>
                            </asp:PlaceHolder>
                        </li>
                    </ItemTemplate>
                    <FooterTemplate></ul></FooterTemplate>
                </asp:Repeater>
                <a href="#" class="lvg-prev"></a>
                <a href="#" class="lvg-next"></a>
            </div>
            <div id="<%= PagingVisible %>" class="lvg-pager"></div>
        </div>
    </div>
    <asp:Panel ID="pnlFullscreenlink" runat="server" CssClass="lvg-fullscreen">
        <a href="#" class="lvg-fullscreen-link" data-module="<%= ModulNr %>"><%= ShowFullscreen %></a>
    </asp:Panel>
    <script type="text/javascript">
        <%= jQuery %>(function ($) {
            $('#<%= ModulNr %>').lanravexCarousel({
                moduleId: <%= ModuleId %>, hostPath: '<%= hostPath %>', baseControlPath: '<%= baseControlPath %>',
                pager: '<%= PagingVisible %>', showNavigation: <%= ShowNavigation %>, middle: <%= intmiddle %>, textHeight: <%= TGImageHeight30 %>,
                arrowWidth: '<%= ICAPrevNextWidth %>', arrowHeight: '<%= ICAPrevNextHeight %>', spriteUrl: '<%= ICASpriteURL %>',
                prevHover: '<%= ICAPrevBackgroundPositionHover %>', nextPosition: '<%= ICANextBackgroundPosition %>', nextHover: '<%= ICANextBackgroundPositionHover %>',
                autoSlide: '<%= myappSettings.SSAutoSlide %>', autoSlidePause: '<%= myappSettings.SSAutoSlidePause %>', autoSlideRandom: '<%= myappSettings.SSAutoSlideRandom %>',
                autoStartRandom: '<%= myappSettings.SSAutoStartRandom %>', transition: '<%= myappSettings.SliderTransition %>', animSpeed: '<%= AnimSpeed %>',
                showArrows: '<%= PortfolioShowArrows %>', autoHideArrows: '<%= PortfolioAutoHideArrows %>'
            });
            $('#<%= ModulNr %>').lanravexTooltips({
                enabled: '<%= myappSettings.ShowToolTips %>', position: '<%= myappSettings.TooltipPosition %>', target: '<%= myappSettings.TargetPosition %>',
                theme: '<%= myappSettings.TooltipTheme %>', border: '<%= myappSettings.TooltipBorder %>', radius: '<%= myappSettings.TooltipRadius %>',
                show: function () { $(this).fadeIn({ queue: false<%= myappSettings.ShowEffect %>; },
                hide: function () { $(this).fadeOut({ queue: false<%= myappSettings.HideEffect %>; }
            });
            $('#<%= ModulNr %>').lanravexLightbox({
                lightboxType: '<%= LightboxType %>', slideShow: <%= LightBoxSlideShow %>, autoPlay: <%= LightBoxSlideShowAP %>, playOnLoad: <%= PlayOnLoadLB %>,
                overlay: <%= OverlayGallery %>, overlay2: <%= OverlayGallery2 %>, fullscreenTheme: '<%= LightboxFullscreenTheme %>',
                downloadPage: '<%= ShowDownloadLinkLightbox %>', downloadText: '<%= strDownloadImage %>'
            });
        });
    </script>
    <asp:Literal ID="ltOpenImage" runat="server" />
</asp:Panel>
<asp:ObjectDataSource ID="odsGetOnlyImages" runat="server" TypeName="LanraVex.Modules.LanraVexGallery.DataAcess" SelectMethod="GetLocalizedImagesFromGallerySorting">
    <SelectParameters>
        <asp:Parameter Name="portalId" Type="Int32" />
        <asp:Parameter Name="galleryId" Type="Int32" />
        <asp:Parameter Name="randomize" Type="Boolean" />
        <asp:Parameter Name="sorting" Type="String" />
        <asp:Parameter Name="ascType" Type="String" />
        <asp:Parameter Name="locale" Type="String" />
    </SelectParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="odsIntegrate" runat="server" TypeName="LanraVex.Modules.LanraVexGallery.DataAcess" SelectMethod="GetBlogEntryGalleries">
    <SelectParameters>
        <asp:Parameter Name="portalId" Type="Int32" />
        <asp:Parameter Name="moduleId" Type="Int32" />
        <asp:Parameter Name="entryId" Type="String" />
    </SelectParameters>
</asp:ObjectDataSource>
