/*
 * Assembles the shared layout model: messages, a nav bar built from the login session and app
 * settings, an empty back bar, and flags for skipping Bootstrap and Font Awesome.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Zalrivel.Sitefinity.LMS.Business.Messages.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class MasterModel
    {
        public MasterModel(ILoginSession loginSession, IMessages messages, IAppSettings appSettings, HttpContextBase context)
        {
            Messages = messages ?? throw new ArgumentNullException("messages");
            // NonDefaultLandingPage is true when DefaultLandingPage holds any non-empty text, and
            // also when it is null. Only messages is null-checked; appSettings is dereferenced
            // directly.
            NavBarModel = new NavBarModel
            {
                LoginSession = loginSession,
                NonDefaultLandingPage = (appSettings.DefaultLandingPage != "")
            };
            BackBarModel = new BackBarModel();
        }

        public bool DontLoadBootstrap { get; set; }
        public bool DontLoadFontAwesome { get; set; }
        public IMessages Messages { get; }
        public NavBarModel NavBarModel { get; }
        public BackBarModel BackBarModel { get; }
    }
}
