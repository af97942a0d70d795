/*
 * Title, body and header image to display; DisplayContentLoader sets the image only for an
 * explicitly chosen section.
 */
using Telerik.Sitefinity.Libraries.Model;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class DisplayContent
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public Image HeaderImage { get; set; }
    }
}
