/*
 * Renders one gallery as an image slider inside a DotNetNuke module. Page_Load reads the
 * per-module XML settings file into the shared myappSettings object and into the public string
 * fields, sets the IsMobile and PicCanUseWebp flags from the request, then binds repImageCarousel
 * through odsGetOnlyImages and may write a script that turns the slider to an image named in the
 * query string. The protected helpers take row values as object and read myappSettings and those
 * flags, so their answers only mean something after Page_Load has filled them. OnPreRender then
 * registers stylesheets and scripts chosen from the same settings.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;
using System.Web;
using System.Text;
using System.Configuration;

using DotNetNuke;
using DotNetNuke.Entities.Modules;
using System.IO;
using System.Linq;
using System.Web.UI.HtmlControls;
using DotNetNuke.Services.Localization;
using DotNetNuke.Common.Utilities;

namespace LanraVex.Modules.LanraVexGallery
{
    /// <summary>
    /// Inherits PortalModuleBase, so ModuleId, PortalId, PortalSettings, UserId, UserInfo and
    /// ControlPath come from the platform base. The protected control fields below must match
    /// server controls declared in the markup, because Page_Load and OnPreRender use them without
    /// null checks.
    /// </summary>
    public class DesktopModules_LanraVexGallery_Controls_ImageCarouselControl : PortalModuleBase
    {
        #region Protected Properties
        /// <summary>
        /// Holds either the localized text shown when the slider is disabled or the generated
        /// turn_page script. When both apply, the script is assigned later in Page_Load and
        /// replaces the text.
        /// </summary>
        protected Literal ltOpenImage;

        protected Label lblTGTitle;

        protected Label lblTGDescription;

        protected Repeater repImageCarousel;

        protected Panel pnlFullscreenlink;

        protected Panel pnlImageCarousel;

        protected HtmlGenericControl ImageCarousel;

        /// <summary>
        /// Used only when blog integration is on. Its three select parameters are filled by
        /// position (portal, module, query value), so their order must match the declaration in the
        /// markup.
        /// </summary>
        protected ObjectDataSource odsIntegrate;

        /// <summary>
        /// Its six select parameters are filled by position in Page_Load: portal, gallery id,
        /// randomize flag, sort field, sort direction and locale. Reordering them in the markup
        /// without changing Page_Load would send values to the wrong parameters.
        /// </summary>
        protected ObjectDataSource odsGetOnlyImages;
        #endregion

        #region Helpers

        /// <summary>
        /// Chooses the CSS class for a slide's caption. A null or DBNull title always gives
        /// "img-text-hide", even when a description exists. Otherwise ShowDescription and ShowTitle
        /// only call ToString, so the first two checks show the caption when the text is non-empty
        /// and its setting is anything other than "0", including a null setting. For example, title
        /// "", description "Sunset" and ShowMediaDescription "1" give "img-text-show". o2 must not
        /// be null, because ToString is called on it; DBNull turns into "".
        /// </summary>
        protected string TitleClass(object o, object o2, object oPictureID)
        {
            if (o != null && o != DBNull.Value)
            {
                String st = o.ToString();
                String dsc = o2.ToString();

                if (ShowDescription(o2, oPictureID) != "" && myappSettings.ShowMediaDescription != "0")
                {
                    return "img-text-show";
                }
                if (ShowTitle(o, oPictureID) != "" && myappSettings.ShowMediaTitle != "0")
                {
                    return "img-text-show";
                }
                if (st.Length > 0 && myappSettings.ShowMediaTitle == "1")
                {
                    return "img-text-show";
                }
                if (dsc.Length > 0 && myappSettings.ShowMediaDescription == "1")
                {
                    return "img-text-show";
                }
            }
            return "img-text-hide";
        }

        protected string FixVimeo(object objUrl, string videosettings)
        {
            if (objUrl.ToString().Contains("?"))
            {
                videosettings = videosettings.Replace('?', '&');
            }
            String VideoUrl = objUrl.ToString() + videosettings;
            if (VideoUrl.Contains("www.youtube.com/embed/"))
            {
                // For embed URLs, drops "wmode=opaque" and collapses a leftover "?&" into "?", so
                // a settings string that began with that parameter does not leave an empty pair.
                VideoUrl = VideoUrl.Replace("wmode=opaque", "");
                VideoUrl = VideoUrl.Replace("?&", "?");
            }
            else if (VideoUrl.ToLower().Contains("vimeo.com"))
            {
                // The returned Vimeo URL points at the player page in the control's slimbox
                // folder. The vimeo.com prefix of the original URL is swapped for the image host,
                // and videosettings are not carried over.
                var imgurl = objUrl.ToString().Replace("https://vimeo.com/", "https://i.vimeocdn.com/video/");
                VideoUrl = ControlPath.Replace(".ascx", "") + "slimbox/player.aspx?image=" + imgurl;
            }
            else if (VideoUrl.ToLower().Contains("youtu"))
            {
                // The full URL, settings included, is URL-encoded so it can travel as the single
                // first-url value. videosettings is then appended after it without encoding.
                var encodedUrl = Server.UrlEncode(VideoUrl);
                if (VideoUrl.Contains("?"))
                {
                    encodedUrl += "&" + videosettings;
                }
                else
                {
                    encodedUrl += "&" + videosettings;
                }

                VideoUrl = ControlPath.Replace(".ascx", "") + "slimbox/player.aspx?first-url=" + encodedUrl;
            }


            return VideoUrl;
        }

        /// <summary>
        /// True when the row's video should use the player named by player. The request must come
        /// from a non-mobile agent, and UseFlowPlayer must select it ("1" means "FlowPlayer", "0"
        /// means "VideoPlayer"). The row then qualifies either because its type equals DisplayWhat,
        /// with type "unknown" counted as "vimeo", or because FlashGalTheme is "1" and its
        /// extension is mov or flv. For example, DisplayWhat "vimeo", type "unknown", UseFlowPlayer
        /// "1" and player "FlowPlayer" give true on a desktop and false on an iPad.
        /// </summary>
        protected bool ToDisplayVideoFlow(string DisplayWhat, object o, object objFE, string player)
        {
            if (o != null && o != DBNull.Value)
            {
                String st = o.ToString();
                if (DisplayWhat == st || (DisplayWhat == "vimeo" && st == "unknown"))
                {
                    //if we detect IOS siply open the video
                    if (IsMobile == false)
                    {
                        if (myappSettings.UseFlowPlayer == "1" && player == "FlowPlayer")
                        {
                            return true;
                        }
                        if (myappSettings.UseFlowPlayer == "0" && player == "VideoPlayer")
                        {
                            return true;
                        }
                    }
                }
            }

            if (myappSettings.FlashGalTheme == "1")
            {
                // objFE is dereferenced here, so a null extension throws only when the type test
                // above failed and FlashGalTheme is "1".
                if (objFE.ToString() == "mov" || objFE.ToString() == "flv")
                {
                    //if we detect IOS siply open the video
                    if (IsMobile == false)
                    {
                        if (myappSettings.UseFlowPlayer == "1" && player == "FlowPlayer")
                        {
                            return true;
                        }
                        if (myappSettings.UseFlowPlayer == "0" && player == "VideoPlayer")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// For Vimeo rows, returns flowplayer class and style text sized from the embed code's
        /// width and height plus 5 pixels each. For example, width="640" height="360" gives
        /// width:645px and height:365. Any other type returns "". int.Parse throws a
        /// FormatException when the extracted text is not a whole number, such as "100%".
        /// </summary>
        protected string RepNamesFlow(object vidType, object embedCode)
        {
            string vidattributes = "";
            string title = vidType.ToString();
            string vidheight = GetVideoHeight(vidType, embedCode);
            string vidwidtho = GetVideoWidth(vidType, embedCode);

            if (title == "vimeo")
            {
                int vwidth = int.Parse(vidwidtho) + 5;
                int vheight = int.Parse(vidheight) + 5;
                vidattributes = "class = \"flowplayer\" style= \"width:" + vwidth.ToString() + "px; height:" + vheight.ToString();
            }
            return vidattributes;
        }

        /// <summary>
        /// Desktop-only check for the Flash-era video markup. When FlashGalTheme is "1", a mov or
        /// flv file on a desktop returns false first, so those files go through the paths of
        /// ToDisplayVideo and ToDisplayVideoFlow instead. Otherwise the type must equal DisplayWhat
        /// exactly; "unknown" is not mapped to "vimeo" here.
        /// </summary>
        protected bool ToDisplayVideoFlashMov(string DisplayWhat, object o, object objFE)
        {
            if (myappSettings.FlashGalTheme == "1")
            {
                if (objFE.ToString() == "mov" || objFE.ToString() == "flv")
                {
                    if (IsMobile == false)
                    {
                        return false;
                    }
                }
            }

            if (o != null && o != DBNull.Value)
            {
                String st = o.ToString();
                if (DisplayWhat == st && IsMobile == false)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Mobile mirror of ToDisplayVideoFlashMov. When FlashGalTheme is "1", a mov or flv file on
        /// a mobile agent returns false first. Otherwise it returns true only for an exact type
        /// match on a mobile agent.
        /// </summary>
        protected bool ToDisplayVideoFlashMovHtml5(string DisplayWhat, object o, object objFE)
        {
            if (myappSettings.FlashGalTheme == "1")
            {
                if (objFE.ToString() == "mov" || objFE.ToString() == "flv")
                {
                    if (IsMobile == true)
                    {
                        return false;
                    }
                }
            }
            if (o != null && o != DBNull.Value)
            {
                String st = o.ToString();
                if (DisplayWhat == st && IsMobile == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same tests as ToDisplayVideoFlow without the player choice. A non-mobile request
        /// qualifies through a type match (with "unknown" treated as "vimeo") or through a mov or
        /// flv extension under FlashGalTheme "1".
        /// </summary>
        protected bool ToDisplayVideo(string DisplayWhat, object o, object objFE)
        {
            if (o != null && o != DBNull.Value)
            {
                String st = o.ToString();
                if (DisplayWhat == st || (DisplayWhat == "vimeo" && st == "unknown"))
                {
                    if (IsMobile == false)
                    {
                        return true;
                    }
                }
            }

            if (myappSettings.FlashGalTheme == "1")
            {
                if (objFE.ToString() == "mov" || objFE.ToString() == "flv")
                {
                    //if we detect IOS siply open the video
                    if (IsMobile == false)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when the description text is non-empty and ShowMediaDescription is not "0".
        /// oPictureID is passed on but not used by ShowDescription. A null description throws
        /// inside ShowDescription, while DBNull gives "" and so false.
        /// </summary>
        protected bool DescriptionToDisplay(object o, object oPictureID)
        {
            if (ShowDescription(o, oPictureID) != "" && myappSettings.ShowMediaDescription != "0")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Title counterpart of the two-argument DescriptionToDisplay, with the same null and
        /// DBNull behavior, checked against ShowMediaTitle.
        /// </summary>
        protected bool TitleToDisplay(object o, object oPictureID)
        {
            if (ShowTitle(o, oPictureID) != "" && myappSettings.ShowMediaTitle != "0")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the media URL only when the filename is present, the URL is a non-empty string
        /// and OpenMediaUrl is "1". With a filename but no usable URL, it returns the filename
        /// itself. Only a null or DBNull filename returns the "lightbox[{0}] lsbox" text, and its
        /// {0} is not filled in here.
        /// </summary>
        protected string LinkOrLightbox(object oFilename, object oMediaUrl, object oPictureID)
        {
            string lightboxatt = "lightbox[{0}] lsbox";

            if (oFilename != null && oFilename != DBNull.Value)
            {
                lightboxatt = oFilename.ToString();

                if (oMediaUrl != null && oMediaUrl != System.DBNull.Value && oMediaUrl.ToString() != "" && myappSettings.OpenMediaUrl == "1")
                {
                    return oMediaUrl.ToString();
                }
            }
            return lightboxatt;
        }

        /// <summary>
        /// Returns the title as text; the picture id is ignored. A null title throws a
        /// NullReferenceException.
        /// </summary>
        protected string ShowTitle(object oTitle, object oPictureID)
        {
            return oTitle.ToString();
        }

        protected string ShowDescription(object oDescription, object oPictureID)
        {
            return oDescription.ToString();
        }

        /// <summary>
        /// When OpenMediaUrl is "0", returns the start of a rel attribute that puts items in a
        /// lightbox group keyed by ModuleId, so two sliders on one page use separate groups. Any
        /// other value, including null outside the slider branch, gives "".
        /// </summary>
        protected string RelLink()
        {
            string strRel = "";

            if (myappSettings.OpenMediaUrl == "0")
            {
                strRel = "rel=\"lightbox[" + ModuleId.ToString();
            }
            return strRel;
        }

        /// <summary>
        /// NewWindow "0" gives "_blank"; every other value, null included, gives "_self". In the
        /// slider branch a missing NewWindow defaults to "0", so links open in a new window by
        /// default.
        /// </summary>
        protected string TargetWin()
        {
            string strTarget = "";

            if (myappSettings.NewWindow == "0")
            {
                strTarget = "_blank";
            }
            else
            {
                strTarget = "_self";
            }

            return strTarget;
        }

        /// <summary>
        /// Exact, case-sensitive comparison of the row's type with DisplayWhat; null or DBNull
        /// gives false.
        /// </summary>
        protected bool ToDisplay(string DisplayWhat, object o)
        {
            if (o != null && o != DBNull.Value)
            {
                String st = o.ToString();
                if (DisplayWhat == st)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For Vimeo rows, returns width and height attribute text enlarged by 15 and 50 pixels.
        /// For example, 640 by 360 becomes width="655" and height="410. Other types return "".
        /// Non-numeric sizes make int.Parse throw.
        /// </summary>
        protected string RepNames(object vidType, object embedCode)
        {
            string vidattributes = "";
            string title = vidType.ToString();
            string vidheight = GetVideoHeight(vidType, embedCode);
            string vidwidtho = GetVideoWidth(vidType, embedCode);

            if (title == "vimeo")
            {
                int vwidth = int.Parse(vidwidtho) + 15;
                int vheight = int.Parse(vidheight) + 50;
                vidattributes = "width=\"" + vwidth.ToString() + "\" height=\"" + vheight.ToString();
            }

            return vidattributes;
        }

        /// <summary>
        /// For Vimeo rows, widens "title=0" to also turn off byline and portrait, then collapses
        /// "?portrait=1&amp;" into "?". For example, "...?portrait=1&amp;title=0" becomes
        /// "...?portrait=1&amp;title=0&amp;byline=0&amp;portrait=0" and then
        /// "...?title=0&amp;byline=0&amp;portrait=0". Non-Vimeo rows get "", not the original code.
        /// </summary>
        protected string RepVidNames(object vidType, object embedCode)
        {
            string vidembedCode = "";
            string title = vidType.ToString();
            string oriembedCode = embedCode.ToString();
            if (title == "vimeo")
            {
                vidembedCode = oriembedCode.Replace("title=0", "title=0&byline=0&portrait=0");
                vidembedCode = vidembedCode.Replace("?portrait=1&", "?");
            }

            return vidembedCode;
        }

        /// <summary>
        /// Example: 'width="640" height="360"' finds "width=" at 0, skips 7 characters to '640"
        /// height...', and cuts at the next quote, giving "640". Non-Vimeo types return "". A code
        /// too short for the offset makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        protected string GetVideoWidth(object vidType, object embedCode)
        {
            string vidwidth = "";
            string title = vidType.ToString();
            string oriembedCode = embedCode.ToString();
            if (title == "vimeo")
            {
                // Takes everything after width=" up to the next quote. When "width=" is absent,
                // IndexOf gives -1 and the text starts at offset 6.
                vidwidth = oriembedCode.Substring(oriembedCode.IndexOf("width=") + 7);
                if (vidwidth.Contains("\""))
                    vidwidth = vidwidth.Substring(0, vidwidth.IndexOf("\""));

            }
            return vidwidth;
        }

        /// <summary>
        /// Example: 'height="360"' skips 8 characters and cuts at the quote, giving "360". When no
        /// quote follows, the whole remainder is returned, which then fails int.Parse in RepNames
        /// or RepNamesFlow.
        /// </summary>
        protected string GetVideoHeight(object vidType, object embedCode)
        {
            string vidheight = "";
            string title = vidType.ToString();
            string oriembedCode = embedCode.ToString();
            if (title == "vimeo")
            {
                // Takes everything after height=" up to the next quote.
                vidheight = oriembedCode.Substring(oriembedCode.IndexOf("height=") + 8);
                if (vidheight.Contains("\""))
                    vidheight = vidheight.Substring(0, vidheight.IndexOf("\""));
            }

            return vidheight;
        }

        /// <summary>
        /// Single-argument overload. Unlike the two-argument version, null or DBNull returns false
        /// instead of throwing. The text must be non-empty and ShowMediaTitle must not be "0".
        /// </summary>
        protected bool TitleToDisplay(object o)
        {
            if (o != null && o != DBNull.Value && myappSettings.ShowMediaTitle != "0")
            {
                String st = o.ToString();
                if (st.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Description counterpart of the single-argument TitleToDisplay, checked against
        /// ShowMediaDescription.
        /// </summary>
        protected bool DescriptionToDisplay(object o)
        {
            if (o != null && o != DBNull.Value && myappSettings.ShowMediaDescription != "0")
            {
                String st = o.ToString();
                if (st.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stricter two-argument form. Each setting must be exactly "1" to show its text, so a null
        /// setting outside the slider branch hides the caption. A null or DBNull title hides it
        /// even when there is a description; o2 must not be null.
        /// </summary>
        protected string TitleClass(object o, object o2)
        {
            if (o != null && o != DBNull.Value)
            {
                String st = o.ToString();
                String dsc = o2.ToString();
                if (st.Length > 0 && myappSettings.ShowMediaTitle == "1")
                {
                    return "img-text-show";
                }
                if (dsc.Length > 0 && myappSettings.ShowMediaDescription == "1")
                {
                    return "img-text-show";
                }
            }
            return "img-text-hide";
        }

        /// <summary>
        /// Builds the thumbnail path in this module's cache folder for the current DisplayType.
        /// When PicCanUseWebp is set, the extension is replaced by .webp, so "beach.jpg" is looked
        /// up as "beach.webp". The file's existence is not checked. A null or DBNull name gives "".
        /// </summary>
        protected string GetThumbPath(object o)
        {
            string nimagepath = "";

            if (o != null && o != DBNull.Value)
            {
                if (PicCanUseWebp == true)
                { nimagepath = PortalSettings.HomeDirectory.ToString() + "/lanravexgallery/" + ModuleId.ToString() + "/cache/" + myappSettings.DisplayType + "/" + System.IO.Path.GetFileNameWithoutExtension(o.ToString()) + ".webp"; }
                else
                { nimagepath = PortalSettings.HomeDirectory.ToString() + "/lanravexgallery/" + ModuleId.ToString() + "/cache/" + myappSettings.DisplayType + "/" + o.ToString(); }

            }

            return nimagepath;

        }

        /// <summary>
        /// Builds the lightbox size text from an embed code. The default is 1280 by 720. The code
        /// is HTML-decoded first, so quotes stored as entities become real quotes before the
        /// search. The width is read from 7 characters after "width=" and the height from 8 after
        /// "height=", each up to the next quote, so '&lt;iframe width="560" height="315"' gives
        /// width 560 and height 315. info is converted with ToString before its null check, so a
        /// null info throws.
        /// </summary>
        protected string GetLightBoxSize(object info, object embedCode)
        {
            string lightboxSize = "dat_lbox_size={{width:1280,height:720}}";
            string title = info.ToString();
            string oriembedCode = Server.HtmlDecode(embedCode.ToString());
            if (info != null && info != DBNull.Value && title == "youtu")
            {
                // The "youtu" and "vimeo" cases must match the type exactly. A parse failure in
                // either propagates to the caller, because only the last branch is wrapped.
                oriembedCode = oriembedCode.Substring(oriembedCode.IndexOf("width=") + 7);
                string width = oriembedCode.Substring(0, oriembedCode.IndexOf('"'));
                oriembedCode = oriembedCode.Substring(oriembedCode.IndexOf("height=") + 8);
                string height = oriembedCode.Substring(0, oriembedCode.IndexOf('"'));
                lightboxSize = "dat_lbox_size={{width:" + width + ",height:" + height + "}}";
            }
            else if (info != null && info != DBNull.Value && title == "vimeo")
            {
                oriembedCode = oriembedCode.Substring(oriembedCode.IndexOf("width=") + 7);
                string width = oriembedCode.Substring(0, oriembedCode.IndexOf('"'));
                oriembedCode = oriembedCode.Substring(oriembedCode.IndexOf("height=") + 8);
                string height = oriembedCode.Substring(0, oriembedCode.IndexOf('"'));
                lightboxSize = "dat_lbox_size={{width:" + width + ",height:" + height + "}}";
            }
            else
            {
                //fail safe
                try
                {
                    // For any other type, a missing width, height or closing quote raises an
                    // exception that the empty catch swallows, leaving the 1280 by 720 default.
                    oriembedCode = oriembedCode.Substring(oriembedCode.IndexOf("width=") + 7);
                    string width = oriembedCode.Substring(0, oriembedCode.IndexOf('"'));
                    oriembedCode = oriembedCode.Substring(oriembedCode.IndexOf("height=") + 8);
                    string height = oriembedCode.Substring(0, oriembedCode.IndexOf('"'));
                    lightboxSize = "dat_lbox_size={{width:" + width + ",height:" + height + "}}";
                }
                catch
                {

                }

            }
            return lightboxSize;
        }

        /// <summary>
        /// Mobile counterpart of ToDisplayVideo. It returns true for an exact type match on a
        /// mobile agent, or for mov or flv under FlashGalTheme "1" on a mobile agent. "unknown" is
        /// not mapped to "vimeo" here.
        /// </summary>
        protected bool ToDisplayHtml5Video(string DisplayWhat, object o, object objFE)
        {
            if (o != null && o != DBNull.Value)
            {
                String st = o.ToString();
                if (DisplayWhat == st && IsMobile == true)
                {
                    return true;
                }
            }
            if (myappSettings.FlashGalTheme == "1")
            {
                if (objFE.ToString() == "mov" || objFE.ToString() == "flv")
                {
                    //if we detect IOS siply open the video
                    if (IsMobile == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Turns each "[BR]" marker into "&lt;br&gt;", then removes the exact Environment.NewLine
        /// sequence. A lone line feed that does not form that sequence stays in the text.
        /// </summary>
        protected string GetDescription(object Descp)
        {
            string longD = Descp.ToString().Replace("[BR]", "<br>");
            string ShortD = longD.Replace(Environment.NewLine, string.Empty);
            return ShortD;
        }

        /// <summary>
        /// Returns text only when InfoButton equals "true", which Page_Load produces from a setting
        /// of "1". Outside the slider branch InfoButton is null, so the result is "". The text then
        /// loses newlines, is HTML-decoded, and has literal "&lt;br /&gt;" removed. The
        /// "&lt;br&gt;" made from "[BR]" does not match that pattern and remains. For example,
        /// "A[BR]B &amp;amp; C" gives "A&lt;br&gt;B &amp; C".
        /// </summary>
        protected string GetDescription2(object Descp)
        {
            string ShortD = "";

            string longD = Descp.ToString().Replace("[BR]", "<br>");

            if (myappSettings.InfoButton == "true")
            {
                ShortD = longD.Replace(Environment.NewLine, string.Empty);
                ShortD = Server.HtmlDecode(ShortD);
                ShortD = System.Text.RegularExpressions.Regex.Replace(ShortD, "<br />", String.Empty);
                return ShortD;
            }


            return ShortD;
        }

        /// <summary>
        /// Returns the description with "[BR]" turned into "&lt;br&gt;" only when
        /// LightboxDescription is "1"; otherwise "". Newlines are kept, unlike GetDescription, and
        /// the picture id is not used.
        /// </summary>
        protected string GetDescription3(object Descp, object oPictureID)
        {
            string ShortD = "";
            string longD = Descp.ToString().Replace("[BR]", "<br>");

            if (myappSettings.LightboxDescription == "1")
            {
                return longD;
            }
            return ShortD;
        }

        /// <summary>
        /// Alt text is the title with "[BR]" markers turned into "&lt;br&gt;", passed through
        /// HtmlUtils.Clean and trimmed. When nothing but whitespace remains, a fixed fallback text
        /// is returned. A null title throws.
        /// </summary>
        protected string GetAlt(object Title, object oPictureID)
        {
            string alt = HtmlUtils.Clean(Title.ToString().Replace("[BR]", "<br>"), true).Trim();

            if (string.IsNullOrWhiteSpace(alt))
            {

                return "LanraVex Gallery Image: ";

            }
            return alt;


        }

        /// <summary>
        /// Returns the cache path of the prefixed file name, o2 followed by o, and creates that
        /// file on demand by copying the unprefixed original when only the original exists. For
        /// example, o "beach.jpg" and o2 "m12_" look for "m12_beach.jpg" first and otherwise copy
        /// "beach.jpg" to it. The prefixed path is returned even when neither file exists. A null o
        /// throws when the fallback path is built.
        /// </summary>
        protected string GetThumbPath(object o, object o2)
        {
            string npath = "";
            string opath = "";

            if (o != null && o != DBNull.Value)
            {
                npath = PortalSettings.HomeDirectory.ToString() + "/lanravexgallery/" + ModuleId.ToString() + "/cache/" + myappSettings.DisplayType + "/" + o2.ToString() + o.ToString();
            }
            if (File.Exists(Server.MapPath(npath)))
            {
                return npath;
            }
            else
            {
                opath = PortalSettings.HomeDirectory.ToString() + "/lanravexgallery/" + ModuleId.ToString() + "/cache/" + myappSettings.DisplayType + "/" + o.ToString();
                if (File.Exists(Server.MapPath(opath)))
                {
                    // Overwrites npath if it appears between the Exists check and the copy, for
                    // example when two requests race.
                    File.Copy(Server.MapPath(opath), Server.MapPath(npath), true);
                }

                return npath;
            }

        }

        /// <summary>
        /// Works only when the ShowDownloadLink field is "1", which Page_Load sets only for users
        /// in a download role. With UseViewAsDownload "1" the normal image is chosen. A hi-res name
        /// longer than 10 characters is assigned afterwards, so it wins whenever both apply. The
        /// file name is encrypted with the download key from appSettings, Base64-encoded, and then
        /// URL-encoded, because Base64 output can contain '+', '/' and '=', which would be altered
        /// in a query string.
        /// </summary>
        protected string GetLighboxImageDownURL(object oHiresImage, object oNormalImage)
        {
            string strUrl = "";

            if (ShowDownloadLink == "1")
            {
                if (myappSettings.UseViewAsDownload == "1")
                {

                    byte[] encbuff = StringHelpers.Encryption(oNormalImage.ToString(), ConfigurationManager.AppSettings["LanraVexGalleryDownloadKey"]);
                    string file = Convert.ToBase64String(encbuff);
                    file = HttpContext.Current.Server.UrlEncode(file);
                    strUrl = ControlPath.Replace(".ascx", "") + "download.aspx?file=" + file;
                }
                if (oHiresImage.ToString().Length > 10)
                {
                    byte[] encbuff = StringHelpers.Encryption(oHiresImage.ToString(), ConfigurationManager.AppSettings["LanraVexGalleryDownloadKey"]);
                    string file = Convert.ToBase64String(encbuff);
                    file = HttpContext.Current.Server.UrlEncode(file);
                    strUrl = ControlPath.Replace(".ascx", "") + "download.aspx?file=" + file;
                }


            }
            return strUrl;
        }

        /// <summary>
        /// Picks the hi-res file when its name is longer than 10 characters and the normal image
        /// otherwise. It then builds the same encrypted download URL as GetLighboxImageDownURL
        /// without looking at ShowDownloadLink or UseViewAsDownload.
        /// </summary>
        protected string GetImageDownURL(object oHiresImage, object oNormalImage)
        {
            string strUrl = "";
            if (oHiresImage.ToString().Length > 10)
            {
                byte[] encbuff = StringHelpers.Encryption(oHiresImage.ToString(), ConfigurationManager.AppSettings["LanraVexGalleryDownloadKey"]);
                string file = Convert.ToBase64String(encbuff);
                file = HttpContext.Current.Server.UrlEncode(file);
                strUrl = ControlPath.Replace(".ascx", "") + "download.aspx?file=" + file;
            }
            else
            {
                byte[] encbuff = StringHelpers.Encryption(oNormalImage.ToString(), ConfigurationManager.AppSettings["LanraVexGalleryDownloadKey"]);
                string file = Convert.ToBase64String(encbuff);
                file = HttpContext.Current.Server.UrlEncode(file);
                strUrl = ControlPath.Replace(".ascx", "") + "download.aspx?file=" + file;
            }

            return strUrl;
        }

        /// <summary>
        /// True only when ShowDownloadLink is "1" and there is either a hi-res name longer than 10
        /// characters or UseViewAsDownload "1". These are the same conditions under which
        /// GetLighboxImageDownURL returns a non-empty URL.
        /// </summary>
        protected bool GetDownloadVisible(object oHiresImage)
        {
            if (ShowDownloadLink == "1")
            {
                if (oHiresImage.ToString().Length > 10 || myappSettings.UseViewAsDownload == "1")
                {
                    return true;
                }
            }
            else
            {
                return false;
            }

            return false;
        }

        #endregion

        #region Public properties
        /// <summary>
        /// These public fields are filled by Page_Load, most of them only in the slider branch.
        /// They stay null when that branch is skipped or when an exception ends Page_Load first.
        /// </summary>
        public string hostPath;
        public string containerWidth;
        public string jQuery;
        /// <summary>
        /// One settings object per control instance. Page_Load sets only some of its properties,
        /// and some only in the slider branch. The helpers compare them as strings, so an unset
        /// null value never equals "0" or "1". Some flags are rewritten after loading: "1" and "0"
        /// become "true" and "false", or "True" and "False" for RandomizeMedia.
        /// </summary>
        public GalSettings myappSettings = new GalSettings();
        public string imageCarouselCssClass;
        public string PagingVisible;
        public string ShowNavigation;
        public string TGImageHeight30;
        public string PortalHome;
        public string baseControlPath;
        /// <summary>
        /// Stays "en-US" unless the portal has more than one active language and the page locale
        /// differs from the portal default. A single-language portal therefore passes "en-US"
        /// whatever its default language is.
        /// </summary>
        public string localecode = "en-US";
        public string ModulNr;
        public string strDownloadImage;
        public string ShowFullscreen;
        public string strAll;
        public string strOpenMedia;
        public string AnimSpeed;
        public string LightBoxSlideShow;
        public string LightBoxSlideShowAP;
        public string LightboxType;
        public string OverlayGallery2;
        public string OverlayGallery;
        public string PlayOnLoadLB;
        public string ShowDownloadLinkLightbox;
        public string ShowDownloadLink;
        public string ICAPrevNextWidth;
        public string ICAPrevNextHeight;
        public string ICAPrevBackgroundPositionHover;
        public string ICANextBackgroundPosition;
        public string ICANextBackgroundPositionHover;
        public string ICASpriteURL;
        public string PortfolioArrowFile;
        public string ProtfolioDDMFile;
        public string PortfolioMenuType;
        public string PortfolioShowArrows;
        public string PortfolioAutoHideArrows;
        public string LightboxFullscreenTheme = string.Empty;
        /// <summary>
        /// Half the slider image height, using integer division, and 8 less for any arrow sprite
        /// other than the default. For example, SSImageHeight "400" gives 200, or 192 with another
        /// sprite.
        /// </summary>
        public Int32 intmiddle;

        #endregion

        #region Methods

        /// <summary>
        /// iOS devices do not support autoplay so there is no reason to load flowplayer or video .js
        /// </summary>
        bool IsMobile = false;

        /// <summary>
        /// We need this or we would not  be able to force the slider to load webp images
        /// </summary>
        bool PicCanUseWebp = false;


        /// <summary>
        /// The XmlRoot and XmlElement attributes name the XML elements for XmlSerializer. Page_Load
        /// does not use them, because it reads each node by hand with SelectSingleNode. Every
        /// property is a string, including numbers and flags.
        /// </summary>
        [System.Xml.Serialization.XmlRoot(ElementName = "GallerySettings")]
        public class GalSettings
        {
            [System.Xml.Serialization.XmlElement(ElementName = "GalleryID")]
            public string GalleryID { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OpenMediaUrl")]
            public string OpenMediaUrl { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "NewWindow")]
            public string NewWindow { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowPanel")]
            public string ShowPanel { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "FilmStrip")]
            public string FilmStrip { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "FilmStripSize")]
            public string FilmStripSize { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "DisplayType")]
            public string DisplayType { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxType")]
            public string LightboxType { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxOpacity")]
            public string LightboxOpacity { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxTitle")]
            public string LightboxTitle { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxPadding")]
            public string LightboxPadding { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "IntegrateBlog")]
            public string IntegrateBlog { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "QueryString")]
            public string QueryString { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowTitle")]
            public string ShowTitle { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "RandomizeMedia")]
            public string RandomizeMedia { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowDescription")]
            public string ShowDescription { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "FixedResponsiveLayoutTypeSelect")]
            public string FixedResponsiveLayoutTypeSelect { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowMediaTitle")]
            public string ShowMediaTitle { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ImageCarouselArrows")]
            public string ImageCarouselArrows { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowMediaDescription")]
            public string ShowMediaDescription { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSImageWidth")]
            public string SSImageWidth { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSImageHeight")]
            public string SSImageHeight { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSThumbImageWidth")]
            public string SSThumbImageWidth { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSThumbImageHeight")]
            public string SSThumbImageHeight { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSAutoSlide")]
            public string SSAutoSlide { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSAutoSlidePause")]
            public string SSAutoSlidePause { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSAutoSlideRandom")]
            public string SSAutoSlideRandom { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSAutoStartRandom")]
            public string SSAutoStartRandom { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SliderTransition")]
            public string SliderTransition { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SliderEffect")]
            public string SliderEffect { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSCSSFile")]
            public string SSCSSFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverlayPosition")]
            public string OverlayPosition { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverlaySize")]
            public string OverlaySize { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverlayOpacity")]
            public string OverlayOpacity { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverlayTextColor")]
            public string OverlayTextColor { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "OverlayColor")]
            public string OverlayColor { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ThumbnailPosition")]
            public string ThumbnailPosition { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TransitionInterval")]
            public string TransitionInterval { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TransitionSpeed")]
            public string TransitionSpeed { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "BorderSize")]
            public string BorderSize { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "BorderColor")]
            public string BorderColor { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PagingVisible")]
            public string PagingVisible { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGColumns")]
            public string TGColumns { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "SSTNProportionally")]
            public string SSTNProportionally { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGImageWidth")]
            public string TGImageWidth { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGImageHeight")]
            public string TGImageHeight { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGItemsPerPage")]
            public string TGItemsPerPage { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TGCSSFile")]
            public string TGCSSFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxDescription")]
            public string LightboxDescription { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "VGColumns")]
            public string VGColumns { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "VGNumOfColumns")]
            public string VGNumOfColumns { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "VGCSSFile")]
            public string VGCSSFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "VGSkin")]
            public string VGSkin { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "InfoButton")]
            public string InfoButton { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "StartPhoto")]
            public string StartPhoto { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PlayOnLoad")]
            public string PlayOnLoad { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "InitialVolume")]
            public string InitialVolume { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "AllowFullscren")]
            public string AllowFullscren { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "Embed")]
            public string Embed { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "MainGallery")]
            public string MainGallery { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "FlashGalTheme")]
            public string FlashGalTheme { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "AGNumberOfColumns")]
            public string AGNumberOfColumns { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "AudioVolume")]
            public string AudioVolume { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "AudioPlayOnLoad")]
            public string AudioPlayOnLoad { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "UseFlowPlayer")]
            public string UseFlowPlayer { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowToolTips")]
            public string ShowToolTips { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "MediaSorting")]
            public string MediaSorting { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "MediaSortingAscType")]
            public string MediaSortingAscType { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioMenuType")]
            public string PortfolioMenuType { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioShowArrows")]
            public string PortfolioShowArrows { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioAutoHideArrows")]
            public string PortfolioAutoHideArrows { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioDisplayTitle")]
            public string PortfolioDisplayTitle { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxFullscreenTheme")]
            public string LightboxFullscreenTheme { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ProtfolioDDMFile")]
            public string ProtfolioDDMFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "PortfolioArrowFile")]
            public string PortfolioArrowFile { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxShowFullscreen")]
            public string LightboxShowFullscreen { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "LightboxFullscreenShowNavigation")]
            public string LightboxFullscreenShowNavigation { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowDownloadLink")]
            public string ShowDownloadLink { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "DownloadRoles")]
            public string DownloadRoles { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "UseViewAsDownload")]
            public string UseViewAsDownload { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "TooltipPosition")]
            public string TooltipPosition { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TargetPosition")]
            public string TargetPosition { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowEffect")]
            public string ShowEffect { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "ShowEffectDuration")]
            public string ShowEffectDuration { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "HideEffect")]
            public string HideEffect { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "HideEffectDuration")]
            public string HideEffectDuration { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TooltipBorder")]
            public string TooltipBorder { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TooltipRadius")]
            public string TooltipRadius { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "TooltipTheme")]
            public string TooltipTheme { get; set; }
            [System.Xml.Serialization.XmlElement(ElementName = "EnableWebpImages")]
            public string EnableWebpImages { get; set; }
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string, so this gives 0px until the slider branch
        /// has loaded SSImageWidth. Text that is not a whole number throws a FormatException.
        /// </summary>
        public Unit GetImageWidth()
        {
            return Unit.Pixel(Convert.ToInt32(myappSettings.SSImageWidth));
        }

        public Unit GetImageHeight()
        {
            return Unit.Pixel(Convert.ToInt32(myappSettings.SSImageHeight));
        }

        /// <summary>
        /// Same conversion as GetImageWidth, returned as a plain integer; GetImageHeightInt does
        /// the same for SSImageHeight.
        /// </summary>
        public Int32 GetImageWidthInt()
        {
            return Convert.ToInt32(myappSettings.SSImageWidth);
        }

        public Int32 GetImageHeightInt()
        {
            return Convert.ToInt32(myappSettings.SSImageHeight);
        }

        /// <summary>
        /// The order is: client-side defaults, mobile detection, localized strings, host and
        /// locale, the settings file, gallery title and description, webp support, the disable
        /// switch, blog integration, randomizing, and then the slider-only settings and data
        /// binding. The whole body sits in one try with an empty catch. Any exception silently ends
        /// the rest of the setup, and every field keeps whatever value it had reached.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                #region Initialize

                // Defaults written before the settings file is read. LightboxType is replaced by
                // the file's value later, while the others keep these values in this control.
                AnimSpeed = "normal";
                LightBoxSlideShow = "false";
                LightBoxSlideShowAP = "false";
                PlayOnLoadLB = "false";
                OverlayGallery = "false";
                OverlayGallery2 = "false";
                LightboxType = "prettyPhoto";
                jQuery = edsJquery.jQVersion;
                // iPhone, iPad, Android and webOS agents count as mobile. A missing User-Agent header
                // counts as a desktop agent.
                if ((Request.UserAgent ?? "").ToLower().Contains("iphone") || (Request.UserAgent ?? "").ToLower().Contains("ipad") || (Request.UserAgent ?? "").ToLower().Contains("android") || (Request.UserAgent ?? "").ToLowerInvariant().Contains("webos"))
                {
                    IsMobile = true;
                }
                // The control folder, with any ".ascx" text removed, serves as the local resource
                // file base for Localization.GetString.
                String strFilePathSlider = ControlPath.Replace(".ascx", "");
                this.strOpenMedia = Localization.GetString("lb_OpenMedia", strFilePathSlider);
                this.strAll = Localization.GetString("lb_ShowAll", strFilePathSlider);
                this.ShowFullscreen = Localization.GetString("lb_ShowFullscreen", strFilePathSlider);
                this.strDownloadImage = Localization.GetString("lb_Download", strFilePathSlider);


                hostPath = HttpContext.Current.Request.Url.Scheme + "://" + HttpContext.Current.Request.ServerVariables["HTTP_HOST"].ToString();
                // Per-module identifier, for example "mymod412" for module 412.
                ModulNr = "mymod" + ModuleId.ToString();

                //language
                if (Localization.ActiveLanguagesByPortalID(PortalId) > 1)
                {
                    // Only in portals with several active languages. A page locale such as "de-DE"
                    // that is not the portal default replaces "en-US".
                    System.Globalization.CultureInfo currentLocale = Localization.GetPageLocale(PortalSettings);
                    if (currentLocale != null && currentLocale.Name != PortalSettings.DefaultLanguage)
                    {
                        localecode = currentLocale.Name;
                    }
                }


                #endregion

                // Settings come from a file in the control folder named with the module id, for
                // example GallerySettings412.xml for module 412. With XmlResolver set to null,
                // external DTDs and entities are not fetched. A missing file throws and skips all
                // remaining setup.
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Server.MapPath(string.Format("{0}GallerySettings{1}.xml", this.ControlPath.Replace(".ascx", ""), this.ModuleId)));

                XmlNode root = doc.DocumentElement;
                // Required nodes are read without guards. A missing node or an empty element makes
                // SelectSingleNode or ChildNodes[0] fail, which ends Page_Load through the outer
                // catch. Optional settings further down get their own try block with a default
                // instead.
                this.myappSettings.GalleryID = root.SelectSingleNode("GalleryID").ChildNodes[0].Value.ToString();
                this.myappSettings.DisplayType = root.SelectSingleNode("DisplayType").ChildNodes[0].Value.ToString();
                this.myappSettings.LightboxType = root.SelectSingleNode("LightboxType").ChildNodes[0].Value.ToString();
                this.myappSettings.LightboxPadding = root.SelectSingleNode("LightboxPadding").ChildNodes[0].Value.ToString();
                this.myappSettings.LightboxOpacity = root.SelectSingleNode("LightboxOpacity").ChildNodes[0].Value.ToString();
                // Lowercased here. In the slider branch it is read again without lowercasing and
                // overwrites this value.
                this.myappSettings.LightboxTitle = root.SelectSingleNode("LightboxTitle").ChildNodes[0].Value.ToString().ToLower();
                this.myappSettings.SSCSSFile = root.SelectSingleNode("SSCSSFile").ChildNodes[0].Value.ToString();
                //setting new param
                try
                {
                    // Each optional setting has its own try block, so one missing element falls
                    // back to its default without affecting the others.
                    myappSettings.LightboxShowFullscreen = root.SelectSingleNode("LightboxShowFullscreen").ChildNodes[0].Value.ToString();
                }
                catch
                {
                    myappSettings.LightboxShowFullscreen = "0";
                }
                try
                {
                    myappSettings.LightboxFullscreenTheme = root.SelectSingleNode("LightboxFullscreenTheme").ChildNodes[0].Value.ToString();
                }
                catch
                {
                    myappSettings.LightboxFullscreenTheme = "ABlack.css";//set a file that does exists to avoid errors.
                }


                try
                {
                    myappSettings.UseFlowPlayer = root.SelectSingleNode("UseFlowPlayer").ChildNodes[0].Value.ToString();
                }
                catch
                {
                    myappSettings.UseFlowPlayer = "1";
                }

                try
                {
                    myappSettings.ShowTitle = root.SelectSingleNode("ShowTitle").ChildNodes[0].Value.ToString();
                }
                catch
                {
                    myappSettings.ShowTitle = "0";
                }
                try
                {
                    myappSettings.ShowDescription = root.SelectSingleNode("ShowDescription").ChildNodes[0].Value.ToString();
                }
                catch (Exception)
                {
                    myappSettings.ShowDescription = "0";
                }


                // Checked for null and child nodes instead of catching exceptions. The value is
                // lowercased, and a missing value means "fixed".
                if (root.SelectSingleNode("FixedResponsiveLayoutTypeSelect") != null && root.SelectSingleNode("FixedResponsiveLayoutTypeSelect").HasChildNodes)
                {
                    myappSettings.FixedResponsiveLayoutTypeSelect = root.SelectSingleNode("FixedResponsiveLayoutTypeSelect").ChildNodes[0].Value.ToString().ToLower();
                }
                else
                {
                    myappSettings.FixedResponsiveLayoutTypeSelect = "fixed";
                }

                // "fixed" gives a 980px container; any other value, such as "responsive", gives
                // 100%.
                if (myappSettings.FixedResponsiveLayoutTypeSelect == "fixed")
                {
                    containerWidth = "980px";
                }
                else
                {
                    containerWidth = "100%";
                }

                if (myappSettings.ShowTitle == "1" || myappSettings.ShowDescription == "1")
                {
                    // GalleryID must parse as an integer. The title and description are read by
                    // column position (1 and 2) from the first row of the first table. An empty
                    // result throws, and the outer catch ends Page_Load.
                    DataSet galleryTitleDescription = DataAcess.SelectLocalizedGalleryTitleDescription(PortalId, Convert.ToInt32(myappSettings.GalleryID), localecode);
                    if (myappSettings.ShowTitle == "1")
                    {
                        this.lblTGTitle.Visible = true;
                        this.lblTGTitle.Text = galleryTitleDescription.Tables[0].Rows[0].ItemArray[1].ToString();
                    }
                    if (myappSettings.ShowDescription == "1")
                    {
                        this.lblTGDescription.Visible = true;
                        this.lblTGDescription.Text = galleryTitleDescription.Tables[0].Rows[0].ItemArray[2].ToString();
                    }
                }


                // Webp thumbnails need two things: the setting must be "1", and the browser's
                // Accept header must list "image/webp" as an exact entry. An entry that carries
                // parameters, such as a quality value, does not match this Contains check.
                if (root.SelectSingleNode("EnableWebpImages") != null && root.SelectSingleNode("EnableWebpImages").HasChildNodes)
                {
                    myappSettings.EnableWebpImages = root.SelectSingleNode("EnableWebpImages").ChildNodes[0].Value.ToString();
                }
                else
                {
                    myappSettings.EnableWebpImages = "0";
                }
                if (Request.AcceptTypes != null && myappSettings.EnableWebpImages == "1")
                {
                    if (Request.AcceptTypes.Contains("image/webp"))
                    {
                        PicCanUseWebp = true;
                    }
                }


                // bool.TryParse accepts "true" or "false" in any letter case. A value such as "1"
                // fails to parse and leaves the slider enabled. Disabling hides ImageCarousel and
                // shows localized text, but the rest of Page_Load still runs.
                bool bDisableSS = false;
                if (root.SelectSingleNode("DisableSlider") != null && root.SelectSingleNode("DisableSlider").HasChildNodes)
                {
                    bool.TryParse(root.SelectSingleNode("DisableSlider").ChildNodes[0].Value, out bDisableSS);
                }
               
                if (bDisableSS)
                {
                    this.ImageCarousel.Visible = false;
                    this.ltOpenImage.Text = Localization.GetString("DisableSlider", strFilePathSlider);
                }

                // Required node; blog integration turns on only for the exact text "True".
                this.myappSettings.IntegrateBlog = root.SelectSingleNode("IntegrateBlog").ChildNodes[0].Value.ToString();
                this.LightboxType = this.myappSettings.LightboxType;

                // DisplayType is set to "designer" first, so the slider branch below is skipped
                // unless a gallery is found. When the query parameter named by QueryString is
                // present and a matching row exists, the GalleryID comes from that row and the
                // configured DisplayType is restored. When the parameter is absent, ImageCarousel
                // is hidden and DisplayType stays "designer".
                if (myappSettings.IntegrateBlog == "True")
                {
                    myappSettings.QueryString = root.SelectSingleNode("QueryString").ChildNodes[0].Value.ToString();
                    myappSettings.DisplayType = "designer";
                    if (Request.QueryString[myappSettings.QueryString] != null)
                    {
                        // The GridView is created only to run the odsIntegrate select and read the
                        // result, and it is never added to the page. The gallery id is taken as
                        // text from the fifth cell of the first row.
                        GridView integrate = new GridView();
                        integrate.DataSource = odsIntegrate;
                        odsIntegrate.SelectParameters[0].DefaultValue = this.PortalId.ToString();
                        odsIntegrate.SelectParameters[1].DefaultValue = this.ModuleId.ToString();
                        odsIntegrate.SelectParameters[2].DefaultValue = Request.QueryString[myappSettings.QueryString];
                        integrate.DataBind();
                        if (integrate.Rows.Count > 0)
                        {
                            myappSettings.GalleryID = integrate.Rows[0].Cells[4].Text.ToString();
                            myappSettings.DisplayType = root.SelectSingleNode("DisplayType").ChildNodes[0].Value.ToString();
                        }

                    }
                    else
                    {
                        ImageCarousel.Visible = false;
                    }

                }
                try
                {
                    myappSettings.RandomizeMedia = root.SelectSingleNode("RandomizeMedia").ChildNodes[0].Value.ToString();
                }
                catch
                {
                    myappSettings.RandomizeMedia = "0";
                }
                // The media select and the open script convert this to a Boolean, so "1" and "0" become "True" and "False".
                myappSettings.RandomizeMedia = (myappSettings.RandomizeMedia == "1" || myappSettings.RandomizeMedia.ToLower() == "true").ToString();
                // Only the "slider" display type fills the carousel; any other value hides
                // pnlImageCarousel and leaves the slider-only fields null.
                if (myappSettings.DisplayType == "slider")
                {
                    #region ImagerCarousel

                    baseControlPath = this.ControlPath.Replace(".ascx", "");
                    PortalHome = this.PortalSettings.HomeDirectory;

                    myappSettings.SSImageHeight = root.SelectSingleNode("SSImageHeight").ChildNodes[0].Value.ToString();
                    myappSettings.SSImageWidth = root.SelectSingleNode("SSImageWidth").ChildNodes[0].Value.ToString();

                    // int.Parse throws on a missing or non-numeric height. For example, a height
                    // of 401 gives intmiddle 200 and TGImageHeight30 "376".
                    intmiddle = int.Parse(myappSettings.SSImageHeight);
                    intmiddle = intmiddle / 2;
                    TGImageHeight30 = (Convert.ToInt32(myappSettings.SSImageHeight) - 25).ToString();
                    myappSettings.SSAutoSlide = root.SelectSingleNode("SSAutoSlide").ChildNodes[0].Value.ToString();
                    myappSettings.SSAutoSlidePause = root.SelectSingleNode("SSAutoSlidePause").ChildNodes[0].Value.ToString();
                    myappSettings.SSAutoSlideRandom = root.SelectSingleNode("SSAutoSlideRandom").ChildNodes[0].Value.ToString().ToLower();
                    myappSettings.SliderTransition = root.SelectSingleNode("SliderTransition").ChildNodes[0].Value.ToString();
                    myappSettings.SSAutoStartRandom = root.SelectSingleNode("SSAutoStartRandom").ChildNodes[0].Value.ToString();

                    myappSettings.SSCSSFile = root.SelectSingleNode("SSCSSFile").ChildNodes[0].Value.ToString();
                    myappSettings.ShowMediaTitle = root.SelectSingleNode("ShowMediaTitle").ChildNodes[0].Value.ToString();
                    myappSettings.ShowMediaDescription = root.SelectSingleNode("ShowMediaDescription").ChildNodes[0].Value.ToString();
                    myappSettings.LightboxDescription = root.SelectSingleNode("LightboxDescription").ChildNodes[0].Value.ToString();

                    myappSettings.LightboxTitle = root.SelectSingleNode("LightboxTitle").ChildNodes[0].Value.ToString();
                    myappSettings.PagingVisible = root.SelectSingleNode("PagingVisible").ChildNodes[0].Value.ToString();
                    myappSettings.SSTNProportionally = root.SelectSingleNode("SSTNProportionally").ChildNodes[0].Value.ToString();

                    // ShowNavigation becomes the text "true" only for SSTNProportionally "1".
                    if (myappSettings.SSTNProportionally == "1")
                    {
                        ShowNavigation = "true";
                    }
                    else
                    {
                        ShowNavigation = "false";
                    }
                    // "0" gives the marker "empty". Any other value gives a pager id unique to the
                    // module, for example "ModuleImageCarouselPager412".
                    if (myappSettings.PagingVisible == "0")
                    {
                        PagingVisible = "empty";
                    }
                    else
                    {
                        PagingVisible = "ModuleImageCarouselPager" + ModuleId.ToString();
                    }


                    //new params
                    try
                    {
                        // Both values share one try block. If NewWindow is missing, the
                        // OpenMediaUrl already read is reset to "0" by the catch as well.
                        myappSettings.OpenMediaUrl = root.SelectSingleNode("OpenMediaUrl").ChildNodes[0].Value.ToString();
                        myappSettings.NewWindow = root.SelectSingleNode("NewWindow").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.OpenMediaUrl = "0";
                        myappSettings.NewWindow = "0";
                    }

                    try
                    {
                        // All tooltip settings share one try block, so a single missing element
                        // resets the whole group to the defaults in the catch. After reading,
                        // ShowEffect and HideEffect no longer hold effect names. They become
                        // option text ending the client-side call. For example, ShowEffect
                        // "fadeIn" with duration "300" becomes ", duration: 300 })", and any other
                        // effect name uses "length" instead of "duration".
                        myappSettings.TooltipPosition = root.SelectSingleNode("TooltipPosition").ChildNodes[0].Value.ToString();
                        myappSettings.TargetPosition = root.SelectSingleNode("TargetPosition").ChildNodes[0].Value.ToString();
                        myappSettings.ShowEffect = root.SelectSingleNode("ShowEffect").ChildNodes[0].Value.ToString();
                        myappSettings.ShowEffectDuration = root.SelectSingleNode("ShowEffectDuration").ChildNodes[0].Value.ToString();
                        myappSettings.HideEffect = root.SelectSingleNode("HideEffect").ChildNodes[0].Value.ToString();
                        myappSettings.HideEffectDuration = root.SelectSingleNode("HideEffectDuration").ChildNodes[0].Value.ToString();
                        myappSettings.TooltipBorder = root.SelectSingleNode("TooltipBorder").ChildNodes[0].Value.ToString();
                        myappSettings.TooltipRadius = root.SelectSingleNode("TooltipRadius").ChildNodes[0].Value.ToString();
                        myappSettings.TooltipTheme = root.SelectSingleNode("TooltipTheme").ChildNodes[0].Value.ToString();

                        if (myappSettings.ShowEffect == "slideDown" || myappSettings.ShowEffect == "fadeIn")
                        {
                            myappSettings.ShowEffect = ", duration: " + myappSettings.ShowEffectDuration + " })";
                        }
                        else
                        {
                            myappSettings.ShowEffect = ", length: " + myappSettings.ShowEffectDuration + " })";
                        }
                        if (myappSettings.HideEffect == "slideDown" || myappSettings.HideEffect == "fadeIn")
                        {
                            myappSettings.HideEffect = ", duration: " + myappSettings.HideEffectDuration + " });";
                        }
                        else
                        {
                            myappSettings.HideEffect = ", length: " + myappSettings.HideEffectDuration + " })";
                        }

                    }
                    catch
                    {
                        // Fallback for the whole tooltip group; both effects use the "length" form
                        // with 180.
                        myappSettings.TooltipPosition = "bottom center";
                        myappSettings.TargetPosition = "middle center";
                        myappSettings.ShowEffectDuration = "180";
                        myappSettings.HideEffectDuration = "180";
                        myappSettings.TooltipBorder = "1px solid #666";
                        myappSettings.TooltipRadius = "1px solid #666";
                        myappSettings.TooltipTheme = "tQTip1.css";
                        myappSettings.ShowEffect = ", length: " + myappSettings.ShowEffectDuration + " })";
                        myappSettings.HideEffect = ", length: " + myappSettings.HideEffectDuration + " })";
                    }

                    // The CSS class is the stylesheet name up to its first dot, so "Dark.css"
                    // gives "Dark". A name without a dot makes IndexOf return -1, Substring
                    // throws, and the rest of the slider setup is skipped.
                    imageCarouselCssClass = myappSettings.SSCSSFile.Substring(0, myappSettings.SSCSSFile.IndexOf("."));

                    //slider tooltip
                    try
                    {
                        // Defaults to "1". OnPreRender reads this value to decide whether to
                        // register the tooltip files.
                        myappSettings.ShowToolTips = root.SelectSingleNode("ShowToolTips").ChildNodes[0].Value.ToString();

                    }
                    catch
                    {
                        myappSettings.ShowToolTips = "1";
                    }




                    try
                    {//embed video
                        // The six video settings share one try block, so one missing element
                        // resets all six. AudioPlayOnLoad is lowercased so it can be sent as
                        // "true" or "false".
                        myappSettings.VGSkin = root.SelectSingleNode("VGSkin").ChildNodes[0].Value.ToString();
                        myappSettings.InfoButton = root.SelectSingleNode("InfoButton").ChildNodes[0].Value.ToString();
                        myappSettings.AllowFullscren = root.SelectSingleNode("AllowFullscren").ChildNodes[0].Value.ToString();
                        myappSettings.PlayOnLoad = root.SelectSingleNode("PlayOnLoad").ChildNodes[0].Value.ToString();
                        myappSettings.FlashGalTheme = root.SelectSingleNode("FlashGalTheme").ChildNodes[0].Value.ToString();
                        myappSettings.AudioPlayOnLoad = root.SelectSingleNode("AudioPlayOnLoad").ChildNodes[0].Value.ToString().ToLower();
                    }
                    catch
                    {
                        myappSettings.VGSkin = "/js/embed.swf";
                        myappSettings.InfoButton = "0";
                        myappSettings.AllowFullscren = "0";
                        myappSettings.PlayOnLoad = "0";
                        myappSettings.FlashGalTheme = "0";
                        myappSettings.AudioPlayOnLoad = "false";
                    }

                    try
                    {//protected content
                        // An empty role list matches no named role. The "AllUsers" and "Registered
                        // Users" checks below then also fail, so no download link is shown.
                        myappSettings.DownloadRoles = root.SelectSingleNode("DownloadRoles").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.DownloadRoles = "";
                    }
                    try
                    {//protected content
                        myappSettings.UseViewAsDownload = root.SelectSingleNode("UseViewAsDownload").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.UseViewAsDownload = "0";
                    }

                    // Splits the list on ';' and asks UserInfo about each entry, including empty
                    // entries left by a trailing ';'. The two checks below use substring matches
                    // on the raw list text, so any role name that contains those words also
                    // triggers them.
                    bool bIsInRole = false;
                    foreach (string role in myappSettings.DownloadRoles.Split(';'))
                    {
                        if (UserInfo.IsInRole(role))
                        {
                            bIsInRole = true;
                        }
                    }
                    //allow all to download
                    if (UserId == -1 && myappSettings.DownloadRoles.Contains("AllUsers"))
                    {
                        bIsInRole = true;
                    }

                    //addming this as a workaround for signed-in users.
                    //why, because accesing app settings in the download page to check for roles acts differently.
                    if (UserId != -1 && myappSettings.DownloadRoles.Contains("Registered Users"))
                    {
                        bIsInRole = true;
                    }

                    //we cannot allow the download function without restricting it to roles
                    //because the user could construct a download url and gets access to the hiresfolder
                    //this is proteting the hires folder based on roles
                    try
                    {
                        // Missing means "0". The setting alone does not show links; it is combined
                        // with the role check below.
                        myappSettings.ShowDownloadLink = root.SelectSingleNode("ShowDownloadLink").ChildNodes[0].Value.ToString();
                    }
                    catch
                    {
                        myappSettings.ShowDownloadLink = "0";
                    }
                    // Both fields are reset so that downloads stay off unless the user passes the
                    // role check and the setting is "1". In that case ShowDownloadLink becomes
                    // "1", which GetLighboxImageDownURL and GetDownloadVisible read, and the
                    // lightbox field holds the download page path.
                    ShowDownloadLinkLightbox = "0";

                    if (bIsInRole && myappSettings.ShowDownloadLink == "1")
                    {
                        ShowDownloadLink = myappSettings.ShowDownloadLink;
                        ShowDownloadLinkLightbox = ControlPath.Replace(".ascx", "") + "download.aspx";
                    }
                    else
                    {
                        ShowDownloadLink = "0";
                    }


                    // These three flags become the text "true" or "false". GetDescription2 depends
                    // on InfoButton being "true" after this step, so reading it before this point
                    // would see "1" or "0".
                    if (myappSettings.PlayOnLoad == "1")
                    {
                        myappSettings.PlayOnLoad = "true";
                    }
                    else
                    {
                        myappSettings.PlayOnLoad = "false";
                    }

                    if (myappSettings.InfoButton == "1")
                    {
                        myappSettings.InfoButton = "true";
                    }
                    else
                    {
                        myappSettings.InfoButton = "false";
                    }
                    if (myappSettings.AllowFullscren == "1")
                    {
                        myappSettings.AllowFullscren = "true";
                    }
                    else
                    {
                        myappSettings.AllowFullscren = "false";
                    }
                    //these params were added later for user expreiance and have no default, so we need  try add them
                    try
                    {
                        // The sort field and direction go to both odsGetOnlyImages and the
                        // DataAcess query used for the open-image script, so both receive the same
                        // ordering values.
                        myappSettings.MediaSorting = root.SelectSingleNode("MediaSorting").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.MediaSorting = "Order";
                    }
                    try
                    {
                        myappSettings.MediaSortingAscType = root.SelectSingleNode("MediaSortingAscType").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.MediaSortingAscType = "Ascending";
                    }
                    try
                    {
                        myappSettings.ImageCarouselArrows = root.SelectSingleNode("ImageCarouselArrows").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.ImageCarouselArrows = "ImageCarousel2Icons.png";
                    }
                    // The default sprite uses 256px cells with its own offsets. Any other sprite
                    // file is treated as 16px cells at offsets 0, -16, -32 and -48, and moves
                    // intmiddle up by 8.
                    if (myappSettings.ImageCarouselArrows == "ImageCarousel2Icons.png")
                    {
                        ICAPrevNextWidth = "256px";
                        ICAPrevNextHeight = "256px";
                        ICAPrevBackgroundPositionHover = "-30px";
                        ICANextBackgroundPosition = "-60px";
                        ICANextBackgroundPositionHover = "-60px";
                        ICASpriteURL = "/js/imagecarouselicons/ImageCarousel2Icons.png";
                    }
                    else
                    {
                        intmiddle -= 8;
                        ICAPrevNextWidth = "16px";
                        ICAPrevNextHeight = "16px";
                        ICAPrevBackgroundPositionHover = "-16px";
                        ICANextBackgroundPosition = "-32px";
                        ICANextBackgroundPositionHover = "-48px";
                        ICASpriteURL = "/js/imagecarouselicons/" + myappSettings.ImageCarouselArrows;
                    }

                    try
                    {
                        myappSettings.LightboxShowFullscreen = root.SelectSingleNode("LightboxShowFullscreen").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.LightboxShowFullscreen = "0";
                    }

                    //portfolio settings for predefined style
                    //
                    //send these settings to client
                    try
                    {
                        // Each portfolio setting has its own try block, so one missing element
                        // does not reset the others.
                        myappSettings.PortfolioMenuType = root.SelectSingleNode("PortfolioMenuType").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.PortfolioMenuType = "menuType2";
                    }
                    try
                    {
                        myappSettings.PortfolioShowArrows = root.SelectSingleNode("PortfolioShowArrows").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.PortfolioShowArrows = "0";
                    }
                    try
                    {
                        myappSettings.PortfolioAutoHideArrows = root.SelectSingleNode("PortfolioAutoHideArrows").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.PortfolioAutoHideArrows = "0";
                    }
                    try
                    {
                        myappSettings.ProtfolioDDMFile = root.SelectSingleNode("ProtfolioDDMFile").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.ProtfolioDDMFile = "PFolioDDM.css";
                    }
                    try
                    {
                        myappSettings.PortfolioArrowFile = root.SelectSingleNode("PortfolioArrowFile").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.PortfolioArrowFile = "NoMenuLine.png";
                    }
                    try
                    {
                        myappSettings.PortfolioDisplayTitle = root.SelectSingleNode("PortfolioDisplayTitle").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.PortfolioDisplayTitle = "";
                    }

                    //we need this als full path to the scripts
                    PortfolioArrowFile = ControlPath.Replace(".ascx", "") + "css/" + myappSettings.PortfolioArrowFile;
                    // Both portfolio files are expected in the control's css folder under the
                    // configured names.
                    ProtfolioDDMFile = ControlPath.Replace(".ascx", "") + "css/" + myappSettings.ProtfolioDDMFile;
                    //this is for the portfolio function of the blend engine
                    PortfolioMenuType = myappSettings.PortfolioMenuType;
                    //we need this converted first as they are send directly as bool to the script. clean bool case string comparison is not possible directly in the script??
                    PortfolioShowArrows = myappSettings.PortfolioShowArrows.ToLower();
                    PortfolioAutoHideArrows = myappSettings.PortfolioAutoHideArrows.ToLower();


                    try
                    {
                        // The client receives the theme name without its extension, so
                        // "ABlack.css" becomes "ABlack". Substring throws for a name without a
                        // dot, because LastIndexOf returns -1.
                        myappSettings.LightboxFullscreenTheme = root.SelectSingleNode("LightboxFullscreenTheme").ChildNodes[0].Value.ToString();
                    }
                    catch (Exception)
                    {
                        myappSettings.LightboxFullscreenTheme = "ABlack.css";
                    }
                    //also send theme to client
                    LightboxFullscreenTheme = myappSettings.LightboxFullscreenTheme.Substring(0, myappSettings.LightboxFullscreenTheme.LastIndexOf('.'));
                    // Only the exact value "0" hides the link. Only "1" makes OnPreRender load the
                    // lightbox script, so any other value shows the link without that script.
                    if (myappSettings.LightboxShowFullscreen == "0")
                    {
                        pnlFullscreenlink.Visible = false;//hide fullscreen link if set to false( faster then ajax)
                    }

                    //we need to be able to sort to identify and image clicked in designer mode
                    odsGetOnlyImages.SelectParameters[0].DefaultValue = PortalId.ToString();
                    // RandomizeMedia already holds "True" or "False" from the conversion above.
                    // The locale is the one chosen earlier from the page language.
                    odsGetOnlyImages.SelectParameters[1].DefaultValue = myappSettings.GalleryID;
                    odsGetOnlyImages.SelectParameters[2].DefaultValue = myappSettings.RandomizeMedia;
                    odsGetOnlyImages.SelectParameters[3].DefaultValue = myappSettings.MediaSorting;
                    odsGetOnlyImages.SelectParameters[4].DefaultValue = myappSettings.MediaSortingAscType;
                    odsGetOnlyImages.SelectParameters[5].DefaultValue = localecode;

                    // Binding happens here, after every setting the row helpers read has been
                    // loaded and converted. Moving it earlier would make the helpers see null or
                    // unconverted values.
                    repImageCarousel.DataBind();

                    //override the first photo to the image clicked before at designer
                    if (Request.QueryString["open"] != null && Request.QueryString["mid"] != null)
                    {

                        // Runs only when "mid" names this module, so other galleries on the page
                        // ignore the request. A non-integer "open" makes Convert.ToInt32 throw,
                        // which ends Page_Load without a script.
                        if (Request.QueryString["mid"] == ModuleId.ToString())
                        {
                            int openPictureId = Convert.ToInt32(Request.QueryString["open"]);

                            // Runs the gallery query again, without the locale, and makes
                            // PictureID the primary key so Rows.Find can locate the requested
                            // picture. When the id is not present, Find returns null and IndexOf
                            // gives -1, so the script calls turn_page with -1.
                            DataSet ds = DataAcess.GetRandomImagesFromGallerySorting(Convert.ToInt32(myappSettings.GalleryID), Convert.ToBoolean(myappSettings.RandomizeMedia), myappSettings.MediaSorting, myappSettings.MediaSortingAscType);
                            System.Data.DataTable mediaTable = ds.Tables[0];
                            mediaTable.PrimaryKey = new System.Data.DataColumn[] { ds.Tables[0].Columns["PictureID"] };
                            int rowIndex = ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows.Find(openPictureId));
                            ds.Dispose();

                            // On document ready, the script checks that the page URL contains
                            // "moduleId/open" and then turns the slider to the found row. For
                            // example, module 412 and picture 37 at row 5 give myurl '412/37' and
                            // turn_page(412,5).
                            StringBuilder sbscript = new System.Text.StringBuilder();
                            sbscript.Append("<script language=\"javascript\" type=\"text/javascript\">");
                            sbscript.Append(jQuery + "(document).ready(function () { ");
                            //use mid to ensure only one slider is affedcted by the query when 2 sliders use the same gallery
                            sbscript.Append("var myurl='" + ModuleId.ToString() + "/" + Request.QueryString["open"] + "'\n");
                            sbscript.Append(@"if (window.location.href.indexOf(myurl) != -1) {");

                            sbscript.Append("turn_page(" + ModuleId.ToString() + "," + rowIndex.ToString() + ");}");
                            sbscript.Append("}); //]]></script>");
                            // Replaces any disabled-slider text assigned to ltOpenImage earlier.
                            ltOpenImage.Text = sbscript.ToString();
                        }
                    }
                    #endregion
                }
                else
                {
                    // Non-slider display types, including a blog integration with no matching
                    // gallery, hide the whole carousel panel.
                    pnlImageCarousel.Visible = false;
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Runs after Page_Load and registers files named by settings that Page_Load has read. If
        /// Page_Load stopped before SSCSSFile or LightboxFullscreenTheme was set, the registered
        /// path is just the csspractice folder. Outside the slider branch, LightboxFullscreenTheme
        /// still holds the full file name read near the top of Page_Load.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            ResourceManager res = new ResourceManager(this.Page);
            res.RegisterStyleSheet(this.ControlPath.Replace(".ascx", "") + "csspractice/" + this.myappSettings.SSCSSFile);
            res.RegisterStyleSheet(this.ControlPath.Replace(".ascx", "") + "csspractice/" + this.myappSettings.LightboxFullscreenTheme);
            res.RegisterScript(this.ControlPath.Replace(".ascx", "") + "js/Gallery.js");
            res.RegisterScript(this.ControlPath.Replace(".ascx", "") + "js/flowplayer-3.2.6.min.js");
            //tooltip is optional as we don't want to load it if not needed
            if (myappSettings.ShowToolTips == "1")
            {
                // ShowToolTips is set only in the slider branch, so outside it these tooltip files
                // are not registered.
                res.RegisterStyleSheet(this.ControlPath.Replace(".ascx", "") + "css/tooltipx/jquery.qtip.min.css");
                res.RegisterScript(this.ControlPath.Replace(".ascx", "") + "js/tooltipx/jquery.qtip.min.js");
            }

            res.RegisterScript(this.ControlPath.Replace(".ascx", "") + "js/lanravexgallery_widgets.js");
            res.RegisterScript(this.ControlPath.Replace(".ascx", "") + "js/jquery.touchSwipe.min.js");

            //needed if classic jquery theme is used or no theme at all
            res.RegisterScript(this.ControlPath.Replace(".ascx", "") + "js/lanravexgallery_addition.js");

            // Loaded only for the exact value "1"; the same setting hides pnlFullscreenlink in
            // Page_Load when it is "0".
            if (myappSettings.LightboxShowFullscreen == "1")
            {
                res.RegisterScript(this.ControlPath.Replace(".ascx", "") + "js/lightbox/jquery.lightbox.js");
            }
        }
        #endregion
    }
}
