namespace LanraVex.Modules.LanraVexGallery
{
    public class edsJquery
    {
        /// <summary>
        /// The name of the page's jQuery object, written in front of "(document).ready".
        /// </summary>
        public const string jQVersion = "jQuery";
    }
}
