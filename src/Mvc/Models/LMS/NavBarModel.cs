/*
 * Carries the login session and a landing-page flag for the nav bar.
 */
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class NavBarModel
    {
        public ILoginSession LoginSession { get; set; }
        public bool NonDefaultLandingPage { get; set; }
    }
}
