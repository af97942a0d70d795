/*
 * Checks the widget's dashboard and catalogue pages over HTTP against the shared example site, and
 * checks its landing-page and category rules by calling LMSController directly from a kernel made
 * by TestSite.Start. The HTTP tests sign in by passing a user name to SiteFixture, which keeps
 * each user's session between requests. The direct tests go through Prepare, which sets
 * CategoryName and runs OnActionExecuting before the action is called.
 */
using System;
using System.Net;
using System.Reflection;
using System.Web.Mvc;
using Ninject;
using Xunit;
using Zalrivel.Sitefinity.LMS.Mvc.Controllers;
using Zalrivel.Sitefinity.LMS.Mvc.Models.LMS;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    /// <summary>
    /// The collection gives every test here the same SiteFixture, so the site starts once and
    /// enrolments persist between tests; the tests sign in as different users so they do not see
    /// each other's state.
    /// </summary>
    [Collection("site")]
    public class DashboardTests
    {
        private readonly SiteFixture _site;

        public DashboardTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void DashboardListsTheCoursesTheLearnerIsRegisteredFor()
        {
            // Opening the course page registers the learner, so the dashboard should list Basics
            // but not No Test, which is in the same category but was never opened.
            _site.Get("Course?courseId=" + TestSite.Basics, "cat");

            var page = _site.GetText("Index", "cat");
            Assert.Contains(">Basics</a>", page);
            Assert.DoesNotContain(">No Test</a>", page);
        }

        [Fact]
        public void CatalogueListsTheCategorysReleasedUnterminatedCourses()
        {
            var page = _site.GetText("Courses", "dan");
            // The slice runs from the "Not completed" heading up to the ">Completed<" heading, so
            // the asserts check which list the courses fall in; if either heading is missing,
            // IndexOf returns -1 and Substring throws.
            var notCompleted = page.Substring(page.IndexOf("Not completed"), page.IndexOf(">Completed<") - page.IndexOf("Not completed"));
            Assert.Contains(">Basics</a>", notCompleted);
            Assert.Contains(">No Test</a>", notCompleted);
            // RepositoryTests shows these four titles dropped by the category, release,
            // termination and capacity filters; here they must be absent from the whole page, not
            // only from the slice.
            foreach (var title in new[] { "Future", "Expired", "Full", "Elsewhere" })
                Assert.DoesNotContain(">" + title + "</a>", page);
        }

        [Fact]
        public void NobodySignedInIsSentToTheSiteRootAndDesignModeShowsAPlaceholder()
        {
            foreach (var path in new[] { "Index", "Courses" })
            {
                // A null user sends no sign-in cookie, so both pages are requested anonymously.
                var response = _site.Get(path, null);
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                // Location may be relative, so it is resolved against an arbitrary base before its
                // path is compared with the site root.
                Assert.Equal("/", new Uri(new Uri("http://site/"), response.Headers.Location).AbsolutePath);
            }
            // With design=true, even an anonymous request gets the placeholder text instead of a
            // redirect.
            Assert.Equal("LMS Widget", _site.GetText("Index?design=true", null));
        }

        [Fact]
        public void CoursesLandingPageRedirectsUnlessForced()
        {
            // The tests' App.config sets ZalrivelLMS_DefaultLandingPage to "courses".
            var controller = Prepare(TestSite.Start(), "First Aid");

            // Index(false) follows the configured landing page and redirects to the Courses
            // action; Index(true) ignores it and renders the dashboard with an IndexModel.
            var redirect = Assert.IsType<RedirectToRouteResult>(controller.Index(false));
            Assert.Equal("Courses", redirect.RouteValues["action"]);
            var view = Assert.IsType<ViewResult>(controller.Index(true));
            Assert.IsType<IndexModel>(view.Model);
        }

        [Fact]
        public void CategoryNameThatMatchesNoCategoryFails()
        {
            // Prepare invokes OnActionExecuting through reflection, so the controller's exception
            // arrives wrapped in TargetInvocationException and the message is read from
            // InnerException.
            var error = Assert.Throws<TargetInvocationException>(() => Prepare(TestSite.Start(), "Nope"));
            Assert.Equal("No category found with the title Nope", error.InnerException.Message);
        }

        /// <summary>
        /// The widget as the host prepares it for an action: property set, OnActionExecuting run.
        /// </summary>
        private static LMSController Prepare(IKernel kernel, string categoryName)
        {
            var controller = kernel.Get<LMSController>();
            controller.CategoryName = categoryName;
            // OnActionExecuting is non-public, so it is looked up with Instance and NonPublic and
            // invoked with an empty context; the failing-category test shows that the category
            // title is resolved here.
            typeof(LMSController).GetMethod("OnActionExecuting", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(controller, new object[] { new ActionExecutingContext() });
            return controller;
        }
    }
}
