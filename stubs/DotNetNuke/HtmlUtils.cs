// Stand-in for DotNetNuke's HtmlUtils (the DNN host is not rebuilt): Clean strips the markup,
// and the punctuation when asked, leaving plain text.
using System.Text.RegularExpressions;
using System.Web;

namespace DotNetNuke.Common.Utilities
{
    public class HtmlUtils
    {
        public static string Clean(string html, bool removePunctuation)
        {
            string text = HttpUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " "));
            if (removePunctuation)
            {
                text = Regex.Replace(text, @"\p{P}", " ");
            }
            return Regex.Replace(text, @"\s+", " ");
        }
    }
}
