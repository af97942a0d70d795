/*
 * Holds the single return URL that a back bar links to.
 */
namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class BackBarModel
    {
        public string ReturnUrl { get; set; }
    }
}
