using Zalrivel.Sitefinity.LMS.Business.Courses;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Messages.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Mvc.Models.LMS;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Exceptions;
using Zalrivel.Sitefinity.Utils.SitefinitySystem.Interfaces;
using Zalrivel.Sitefinity.Utils.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using Telerik.Sitefinity.Mvc;
using Telerik.Sitefinity.Mvc.ActionFilters;
using Zalrivel.Sitefinity.Utils.Data;

namespace Zalrivel.Sitefinity.LMS.Mvc.Controllers
{
    /// <summary>
    /// ControllerToolboxItem registers this controller as a widget in the Sitefinity page editor
    /// toolbox under the "Zalrivel LMS" section, so the public properties below are set per widget
    /// instance by the page editor.
    /// </summary>
    [HttpStatusCodeFilter]
    [ControllerToolboxItem(Name = "ZalrivelLMS", Title = "Zalrivel LMS", SectionName = "Zalrivel LMS")]
    public class LMSController : Controller
    {
        private readonly ILoginSession _loginSession;
        private readonly IDynamicModuleManagerWrapper _moduleManager;
        private readonly ICategoryManager _categoryManager;
        /// <summary>
        /// Not readonly because it is filled on every request in OnActionExecuting. Index, Courses
        /// and TestResultList read its MasterId to limit course lists to this widget's category.
        /// </summary>
        private Category _category;
        private readonly IMessages _messages;
        private readonly ICourseManager _courseManager;
        private readonly IAppManager _appManager;
        private readonly IUserManager _userManager;
        private readonly ISystemManagerWrapper _systemManager;
        /// <summary>
        /// Receives the bootstrap and font flags each request and is exposed to views through
        /// ViewBag.MasterModel.
        /// </summary>
        private readonly MasterModel _masterModel;
        private readonly IAppSettings _appSettings;

        /// <summary>
        /// Widget options copied into _masterModel before each action, so views can decide whether
        /// to include these assets.
        /// </summary>
        public bool DontLoadBootstrap { get; set; }
        public bool DontLoadFontAwesome { get; set; }

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException naming
        /// that parameter. This ensures that later calls on the fields never see null.
        /// </summary>
        public LMSController(ILoginSession loginSession, IDynamicModuleManagerWrapper moduleManager, ICategoryManager categoryManager, MasterModel masterModel, IMessages messages, ICourseManager courseManager, IAppManager appManager, IUserManager userManager, ISystemManagerWrapper systemManager, IAppSettings appSettings)
        {

            _moduleManager = moduleManager ?? throw new ArgumentNullException("moduleManager");
            _categoryManager = categoryManager ?? throw new ArgumentNullException("categoryManager");
            _loginSession = loginSession ?? throw new ArgumentNullException("loginSession");
            _masterModel = masterModel ?? throw new ArgumentNullException("masterModel");
            _messages = messages ?? throw new ArgumentNullException("messages");
            _courseManager = courseManager ?? throw new ArgumentNullException("courseManager");
            _appManager = appManager ?? throw new ArgumentNullException("appManager");
            _userManager = userManager ?? throw new ArgumentNullException("userManager");
            _systemManager = systemManager ?? throw new ArgumentNullException("systemManager");
            _appSettings = appSettings ?? throw new ArgumentNullException("appSettings");
        }

        /// <summary>
        /// The CategoryAttribute only groups this property under "LMS Options" in the designer's
        /// property grid. The value itself must match a category title, or every action fails in
        /// OnActionExecuting.
        /// </summary>
        [Category("LMS Options")]
        public string CategoryName { get; set; }

        /// <summary>
        /// Runs before every action of this controller, so a missing or mistyped CategoryName makes
        /// the whole widget throw rather than show an empty list. The base call runs first, and the
        /// model flags are set before the category lookup, so the ViewBag is filled even when the
        /// lookup then throws.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            base.OnActionExecuting(filterContext);
            using (new NoSecurityScope(_moduleManager))
            {
                // elevated permissions are required to access items in this method

                _masterModel.DontLoadBootstrap = this.DontLoadBootstrap;
                _masterModel.DontLoadFontAwesome = this.DontLoadFontAwesome;

                this.ViewBag.MasterModel = _masterModel;

                _category = _categoryManager.GetCategoryWithTitle(this.CategoryName);

                if (_category == null)
                {
                    throw new Exception("No category found with the title " + this.CategoryName);
                }
            }
        }

        /// <summary>
        /// Shows the learner's dashboard of registered courses. The force flag lets a link reach
        /// this dashboard even when the site's default landing page is the course list, because
        /// without it the setting would always redirect away.
        /// </summary>
        public ActionResult Index(bool force = false)
        {
            using (new NoSecurityScope(_moduleManager))
            {

                // In design mode no learner or session exists, so the action returns plain text
                // before HandleSession and the course queries can run.
                if (_systemManager.IsDesignMode)
                {
                    // display a placeholder while the page is being edited in design mode
                    return Content("LMS Widget");
                }

                this.HandleSession();

                // Only the exact value "courses" redirects. Any other setting, including null,
                // falls through to the dashboard.
                if (_appSettings.DefaultLandingPage == "courses" && !force)
                {
                    return this.RedirectToAction("Courses");
                }

                // RegisteredCourses limits the list to courses the current user has started,
                // within the widget's category.
                IndexModel model = new IndexModel()
                {
                    // get courses user is registered for
                    UserCourses = _courseManager.GetCourseList(_category.MasterId, CourseListTypes.RegisteredCourses),
                };
                return View("Index", model);
            }
        }

        /// <summary>
        /// Lists every course in the category and splits it into completed and incomplete lists for
        /// the view.
        /// </summary>
        public ActionResult Courses()
        {
            using (new NoSecurityScope(_moduleManager))
            {
                this.HandleSession();

                // The two filters below are exact negations of each other for PercentComplete
                // values up to 100, so each course lands in one list. A course at 100% whose test
                // has not ended counts as incomplete. A course at 100% with no test counts as
                // completed.
                CoursesModel model = new CoursesModel()
                {
                    CourseList = _courseManager.GetCourseList(_category.MasterId, CourseListTypes.AllCourses),
                };

                // get a list of the courses that have 100% completion and test is complete (If there is a test)
                model.CompletedCourses = model.CourseList.Courses.Where(x => x.PercentComplete == 100 && (!x.Test.HasTest || x.Test.IsEnded)).ToList();

                // get a list of the courses that don't have 100% completion OR test is not complete
                model.IncompleteCourses = model.CourseList.Courses.Where(x => x.PercentComplete < 100 || (x.Test.HasTest && !x.Test.IsEnded)).ToList();
                return View("Courses", model);
            }
        }

        /// <summary>
        /// Shows one position in a course, addressed by section, subsection and content page ids,
        /// and marks every level it shows as complete. The done flag is only passed through to the
        /// view model.
        /// </summary>
        public ActionResult Course(Guid courseId, Guid? courseUserSectionId, Guid? courseUserSubsectionId, Guid? courseUserContentPageId, bool done = false)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                this.HandleSession();

                // Empty GUIDs from the route or query string are treated as absent. This lets the
                // checks below work only with null.
                if (courseUserSectionId == Guid.Empty) { courseUserSectionId = null; }
                if (courseUserContentPageId == Guid.Empty) { courseUserContentPageId = null; }
                if (courseUserSubsectionId == Guid.Empty) { courseUserSubsectionId = null; }

                // The address must be a valid prefix: a content page needs both parents, and a
                // subsection needs its section. For example, a page id with no subsection id gives
                // 404 instead of a lookup with a partial path.
                if (courseUserContentPageId != null)
                {
                    if (courseUserSectionId == null || courseUserSubsectionId == null)
                    {
                        return this.HttpNotFound();
                    }
                }

                // After these checks, a null section id means the subsection and page ids are null
                // as well.
                if (courseUserSubsectionId != null && courseUserSectionId == null)
                {
                    return this.HttpNotFound();
                }

                ILifecycleCourse course = _courseManager.GetCourse(courseId);

                if (course == null)
                {
                    return this.HttpNotFound();
                }

                // Only ValidationException is caught, so that StartCourse, the manager lookups and
                // MarkComplete can reject a request with a message shown to the user. Other
                // exceptions propagate.
                try
                {
                    // Opening an unregistered course registers it. This is why the later course
                    // views, which require IsRegistered, can be reached from here.
                    if (!course.IsRegistered)
                    {
                        // if the user does not have the course open, start it
                        // (first default section)
                        course.StartCourse();
                    }

                    // Checked after StartCourse, so an empty course still gets registered before
                    // this action returns 404.
                    if (course.Sections.Count == 0)
                    {
                        return this.HttpNotFound();
                    }

                    // With no position given, the learner resumes at the first incomplete
                    // position. All three ids are replaced together; by the checks above, the
                    // subsection and page ids were already null here.
                    if (courseUserSectionId == null)
                    {
                        CourseAddress address = _courseManager.FindFirstIncompleteAddress(course);
                        courseUserSectionId = address.CourseUserSectionId;
                        courseUserSubsectionId = address.CourseUserSubsectionId;
                        courseUserContentPageId = address.CourseUserContentPageId;
                    }

                    // A null result means the address does not resolve to content in this course,
                    // for example a subsection id from another section. The action then gives 404.
                    DisplayContent content = _courseManager.GetDisplayContent(course, courseUserSectionId, courseUserSubsectionId, courseUserContentPageId);

                    if (content == null)
                    {
                        return this.HttpNotFound();
                    }

                    NavTreeItem navTree = _courseManager.GetNavTree(course);

                    CourseNavTreeModel navTreeModel = new CourseNavTreeModel()
                    {
                        CourseUserSectionId = courseUserSectionId,
                        CourseUserSubsectionId = courseUserSubsectionId,
                        CourseUserContentPageId = courseUserContentPageId,
                        IsPracticeTest = false,
                        NavTree = navTree,
                        Course = course,
                    };

                    DirectionalNavigationItem routeDirectionalItem = _courseManager.GetDirectionalNavigation(course, courseUserSectionId, courseUserSubsectionId, courseUserContentPageId);

                    CourseModel model = new CourseModel()
                    {
                        Course = course,
                        DisplayContent = content,
                        NavTree = navTreeModel,
                        DirectionalNavigation = routeDirectionalItem,
                        CourseUserSectionId = courseUserSectionId,
                        CourseUserSubsectionId = courseUserSubsectionId,
                        CourseUserContentPageId = courseUserContentPageId,
                        Done = done,
                        HideBottomNavigationBar = _appSettings.HideBottomCourseNavigation
                    };

                    // Viewing a position marks it complete, innermost level first: page, then
                    // subsection, then section. Each level is skipped when already completed, so a
                    // repeat visit calls no MarkComplete. The .Value reads rely on the prefix
                    // checks made earlier.
                    if (courseUserContentPageId != null)
                    {
                        ILifecycleContentPage page = _courseManager.GetLifecycleContentPage(course, courseUserSectionId.Value, courseUserSubsectionId.Value, courseUserContentPageId.Value);

                        if (!page.ContentPage.Completed)
                        {
                            page.MarkComplete();
                        }

                        model.ContentPage = page;
                    }

                    // Runs for both subsection views and page views, because a page always comes
                    // with a subsection id.
                    if (courseUserSubsectionId != null)
                    {
                        ILifecycleSubsection subsection = _courseManager.GetLifecycleSubsection(course, courseUserSectionId.Value, courseUserSubsectionId.Value);

                        if (!subsection.Subsection.Completed)
                        {
                            subsection.MarkComplete();
                        }

                        model.Subsection = subsection;
                    }

                    {
                        // This block has no condition: every course view also marks its section
                        // complete and puts it on the model.
                        ILifecycleSection section = _courseManager.GetLifecycleSection(course, courseUserSectionId.Value);

                        if (!section.Section.Completed)
                        {
                            section.MarkComplete();
                        }

                        model.Section = section;
                    }

                    return View("Course", model);
                }
                catch (ValidationException ex)
                {
                    // The message is stored through _messages for a later view, and the user is
                    // redirected instead of seeing the course.
                    _messages.SetError(ex.Message);
                    return this.RedirectToAction("");
                }
            }
        }

        /// <summary>
        /// Ends a course that has no final test once all content is done. Unregistered courses,
        /// courses with a test, and courses below 100% all give 404.
        /// </summary>
        public ActionResult DoneNoTest(Guid courseId)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                this.HandleSession();

                ILifecycleCourse lifecycleCourse = _courseManager.GetCourse(courseId);

                if (lifecycleCourse == null || !lifecycleCourse.IsRegistered || lifecycleCourse.Test.HasTest || lifecycleCourse.PercentComplete < 100)
                {
                    return this.HttpNotFound();
                }

                // The IsEnded guard makes finalization happen once. A repeat visit only redirects
                // to the dashboard.
                if (!lifecycleCourse.IsEnded)
                {
                    FinalizeCourse(lifecycleCourse);
                }

                return this.RedirectToAction("Index");
            }
        }

        /// <summary>
        /// Shows one question group of a subsection's practice test. returnUrl is passed unchanged
        /// into the nav tree and the model, so the submit and results steps can carry it forward.
        /// </summary>
        public ActionResult PracticeTest(Guid courseId, Guid courseUserSectionId, Guid courseUserSubsectionId, Guid practiceTestGroupId, string returnUrl)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                ILifecycleCourse course = _courseManager.GetCourse(courseId);

                if (course == null || !course.IsRegistered)
                {
                    return this.HttpNotFound();
                }

                ILifecycleSubsection subsection = _courseManager.GetLifecycleSubsection(course, courseUserSectionId, courseUserSubsectionId);

                if (subsection == null || subsection.PracticeTest == null)
                {
                    return this.HttpNotFound();
                }

                // A NullReferenceException from SetCurrentGroup is answered with 404, treating it
                // as a group id that does not belong to this practice test. The group must be set
                // before the model is built, because the view reads it from
                // subsection.PracticeTest.
                try
                {
                    subsection.PracticeTest.SetCurrentGroup(practiceTestGroupId);
                }
                catch (NullReferenceException)
                {
                    return this.HttpNotFound();
                }

                // IsPracticeTest and the null content page id tell the nav tree that no content
                // page is the current position.
                NavTreeItem navTree = _courseManager.GetNavTree(course);
                CourseNavTreeModel navTreeModel = new CourseNavTreeModel()
                {
                    CourseUserSectionId = courseUserSectionId,
                    CourseUserSubsectionId = courseUserSubsectionId,
                    CourseUserContentPageId = null,
                    IsPracticeTest = true,
                    NavTree = navTree,
                    Course = course,
                    CurrentReturnUrl = returnUrl,
                };

                PracticeTestSubmissionModel model = new PracticeTestSubmissionModel()
                {
                    CourseId = courseId,
                    CourseUserSectionId = courseUserSectionId,
                    CourseUserSubsectionId = courseUserSubsectionId,
                    PracticeTestGroupId = practiceTestGroupId,
                    ReturnUrl = returnUrl,
                    PracticeTest = subsection.PracticeTest,
                    Course = course,
                    PracticeTestTitle = _appManager.AppSettings.PracticeTestTitle,
                    Section = _courseManager.GetLifecycleSection(course, courseUserSectionId),
                    Subsection = subsection,
                    NavTree = navTreeModel
                };

                return View("PracticeTest", model);
            }
        }

        /// <summary>
        /// Saves the posted answers for the current practice group, then redirects to the next
        /// group or to the results page.
        /// </summary>
        [HttpPost]
        public ActionResult PracticeTestGroupSubmit(PracticeTestSubmissionModel model)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                ILifecycleCourse course = _courseManager.GetCourse(model.CourseId);

                if (course == null)
                {
                    return this.HttpNotFound();
                }

                ILifecycleSubsection subsection = _courseManager.GetLifecycleSubsection(course, model.CourseUserSectionId, model.CourseUserSubsectionId);

                if (subsection == null || subsection.PracticeTest == null)
                {
                    return this.HttpNotFound();
                }

                try
                {
                    subsection.PracticeTest.SetCurrentGroup(model.PracticeTestGroupId);
                }
                catch (NullReferenceException)
                {
                    return this.HttpNotFound();
                }

                // Choices from all questions are flattened into one list of choice ids. A question
                // with no selection has null SelectedChoices and adds nothing. For example,
                // questions picking {a, b} and {} save [a, b].
                List<Guid> selectedAnswers = new List<Guid>();

                foreach (PracticeTestQuestionModel question in model.Questions)
                {
                    if (question.SelectedChoices != null)
                    {
                        selectedAnswers.AddRange(question.SelectedChoices);
                    }
                }

                // SetCurrentGroup above must run first, because CurrentGroup and NextGroup are
                // both read from the group set there.
                _courseManager.SavePracticeTestAnswers(subsection.PracticeTest.CurrentGroup, selectedAnswers);

                // With no next group this was the last group, so the learner goes to the results.
                // Otherwise the redirect re-enters PracticeTest with the next group's MasterId,
                // and the course ids and ReturnUrl are carried forward.
                if (subsection.PracticeTest.NextGroup == null)
                {
                    return this.RedirectToAction("PracticeTestResults", new
                    {
                        model.CourseId,
                        model.CourseUserSectionId,
                        model.CourseUserSubsectionId,
                        model.ReturnUrl
                    });
                }
                else
                {
                    return this.RedirectToAction("PracticeTest", new
                    {
                        model.CourseId,
                        model.CourseUserSectionId,
                        model.CourseUserSubsectionId,
                        PracticeTestGroupId = subsection.PracticeTest.NextGroup.Group.MasterId,
                        model.ReturnUrl,
                    });
                }
            }
        }

        public ActionResult PracticeTestResults(Guid courseId, Guid courseUserSectionId, Guid courseUserSubsectionId, string returnUrl)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                ILifecycleCourse course = _courseManager.GetCourse(courseId);

                if (course == null)
                {
                    return this.HttpNotFound();
                }

                ILifecycleSubsection subsection = _courseManager.GetLifecycleSubsection(course, courseUserSectionId, courseUserSubsectionId);

                if (subsection == null || subsection.PracticeTest == null)
                {
                    return this.HttpNotFound();
                }

                NavTreeItem navTree = _courseManager.GetNavTree(course);
                CourseNavTreeModel navTreeModel = new CourseNavTreeModel()
                {
                    CourseUserSectionId = courseUserSectionId,
                    CourseUserSubsectionId = courseUserSubsectionId,
                    CourseUserContentPageId = null,
                    IsPracticeTest = true,
                    NavTree = navTree,
                    Course = course,
                    CurrentReturnUrl = returnUrl,
                };

                // DecodeReturnUrl is given "/" as its fallback argument, so the results view has a
                // place to send the learner back to.
                PracticeTestResultsModel model = new PracticeTestResultsModel()
                {
                    CourseId = courseId,
                    CourseUserSectionId = courseUserSectionId,
                    CourseUserSubsectionId = courseUserSubsectionId,
                    DecodedReturnUrl = PathHelper.DecodeReturnUrl(returnUrl, "/"),
                    Course = course,
                    Subsection = subsection,
                    Section = _courseManager.GetLifecycleSection(course, courseUserSectionId),
                    PracticeTestTitle = _appManager.AppSettings.PracticeTestTitle,
                    NavTree = navTreeModel
                };

                return View("PracticeTestResults", model);
            }
        }

        /// <summary>
        /// Shows one question group of the course's final test. The test timer starts on the first
        /// visit, and a timed-out test is finalized at once.
        /// </summary>
        public ActionResult Test(Guid courseId, Guid? questionGroupId)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                this.HandleSession();

                ILifecycleCourse course = _courseManager.GetCourse(courseId);

                // The test must exist, contain groups, and not be over: ended courses or ended
                // tests give 404, so a finished test cannot be reopened through this action.
                if (course == null || !course.IsRegistered || course.Test == null || course.Test.QuestionGroups.Count == 0 || course.IsEnded || course.Test.IsEnded)
                {
                    return this.HttpNotFound();
                }

                // With no group given, the test opens at its first group in QuestionGroups order.
                if (questionGroupId == null)
                {
                    questionGroupId = course.Test.QuestionGroups.First().QuestionGroup.MasterId;
                }

                try
                {
                    course.Test.SetCurrentQuestionGroup(questionGroupId.Value);
                }
                catch (NullReferenceException)
                {
                    return this.HttpNotFound();
                }

                // BeginTest runs only on the first visit, so the time limit is measured from the
                // first opening of the test, not from each page load.
                if (!course.Test.IsStarted)
                {
                    course.Test.BeginTest();
                }

                // This check runs after BeginTest on every visit, so reloading a group after the
                // limit has passed finalizes the course and shows the results instead.
                if (course.Test.GetIsTimedOut())
                {
                    _messages.SetError("You have run out of time in taking your test.  Below are your final results.");
                    FinalizeCourse(course);
                    return this.RedirectToAction("TestResults", new { courseId });
                }

                TimeSpan? remaining = course.Test.GetTimeRemaining();

                TestSubmissionModel model = new TestSubmissionModel()
                {
                    Course = course,
                    CourseId = courseId,
                    QuestionGroupId = questionGroupId.Value,
                    TimerEnabled = remaining != null
                };

                if (remaining != null)
                {
                    // A null remaining value means the test has no time limit, and the timer is
                    // disabled. Otherwise the remaining time is floored to whole seconds: 90.7
                    // seconds left gives 90.
                    model.SecondsRemaining = Convert.ToInt32(Math.Floor((remaining ?? TimeSpan.Zero).TotalSeconds));
                }

                return View("Test", model);
            }
        }

        /// <summary>
        /// Saves the answers for the current test group, then picks where to go from SubmitType.
        /// </summary>
        [HttpPost]
        public ActionResult TestGroupSubmit(TestSubmissionModel model)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                this.HandleSession();

                ILifecycleCourse course = _courseManager.GetCourse(model.CourseId);

                if (course == null || !course.IsRegistered || course.Test == null || course.Test.QuestionGroups.Count == 0 || course.IsEnded || course.Test.IsEnded)
                {
                    return this.HttpNotFound();
                }

                try
                {
                    course.Test.SetCurrentQuestionGroup(model.QuestionGroupId);
                }
                catch (NullReferenceException)
                {
                    return this.HttpNotFound();
                }

                List<Guid> selectedAnswers = new List<Guid>();

                foreach (TestQuestionModel question in model.Questions)
                {
                    if (question.SelectedAnswers != null)
                    {
                        selectedAnswers.AddRange(question.SelectedAnswers);
                    }
                }

                // One FreeTextAnswer is built for every posted question, including questions with
                // null free text, keyed by the question's CourseUserQuestionId.
                List<FreeTextAnswer> freeTextAnswers = model.Questions.Select(x => new FreeTextAnswer()
                {
                    Answer = x.FreeTextAnswer,
                    CourseUserQuestionMasterId = x.CourseUserQuestionId
                }).ToList();

                // Answers are saved before the timeout check, so answers posted after the limit
                // are still stored before the course is finalized.
                _courseManager.SaveTestAnswers(course.Test.CurrentQuestionGroup, selectedAnswers, freeTextAnswers);

                if (course.Test.GetIsTimedOut())
                {
                    _messages.SetError("You have run out of time in taking your test.  Below are your final results.");
                    FinalizeCourse(course);
                    return this.RedirectToAction("TestResults", new { model.CourseId });
                }

                // Routing from SubmitType: "Next" moves forward, or finalizes on the last group.
                // "Previous" moves back when possible. "Submit" always finalizes. An empty value,
                // as sent by a script submit, moves forward, else back. Any other case, such as
                // "Previous" on the first group, stays on the current group. In the finalize
                // condition, && binds tighter than ||, so it reads (Next and no next group) or
                // Submit.
                Guid routeId = model.QuestionGroupId;

                if (model.SubmitType == "Next" && course.Test.NextQuestionGroup != null)
                {
                    routeId = course.Test.NextQuestionGroup.QuestionGroup.MasterId;

                }
                else if (model.SubmitType == "Previous" && course.Test.PreviousQuestionGroup != null)
                {
                    routeId = course.Test.PreviousQuestionGroup.QuestionGroup.MasterId;
                }
                else if (model.SubmitType == "Next" && course.Test.NextQuestionGroup == null || model.SubmitType == "Submit")
                {
                    FinalizeCourse(course);
                    return this.RedirectToAction("TestResults", new { model.CourseId });
                }
                else if (string.IsNullOrWhiteSpace(model.SubmitType) && course.Test.NextQuestionGroup != null)
                {
                    // js submit type
                    routeId = course.Test.NextQuestionGroup.QuestionGroup.MasterId;
                }
                else if (string.IsNullOrWhiteSpace(model.SubmitType) && course.Test.PreviousQuestionGroup != null)
                {
                    // js submit type
                    routeId = course.Test.PreviousQuestionGroup.QuestionGroup.MasterId;
                }

                return this.RedirectToAction("Test", new
                {
                    model.CourseId,
                    questionGroupId = routeId
                });
            }
        }

        /// <summary>
        /// Lets a learner with all content complete start the final test again. ResetTest runs
        /// before the redirect, so the Test action works on the reset state.
        /// </summary>
        public ActionResult RetakeTest(Guid courseId)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                this.HandleSession();

                ILifecycleCourse course = _courseManager.GetCourse(courseId);

                if (course == null || !course.IsRegistered || course.Test == null || course.PercentComplete < 100)
                {
                    return this.HttpNotFound();
                }

                _courseManager.ResetTest(course);

                return this.RedirectToAction("Test", new { courseId });
            }
        }

        /// <summary>
        /// Shows the final test results. The guard requires a test with groups that has both
        /// started and ended, in a course that is registered and ended; anything else gives 404.
        /// </summary>
        public ActionResult TestResults(Guid courseId)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                this.HandleSession();
                ILifecycleCourse course = _courseManager.GetCourse(courseId);

                if (course == null || course.Test == null || course.Test.QuestionGroups.Count == 0 || !course.Test.IsEnded || !course.Test.IsStarted || !course.IsEnded || !course.IsRegistered)
                {
                    return this.HttpNotFound();
                }

                TestResultsModel model = new TestResultsModel()
                {
                    Course = course,
                    HasCertificate = _courseManager.HasCertificateDocument(course.CourseUser.Id),
                };

                // Only the Hours and Minutes components are shown, zero-padded to two digits: a
                // duration of 1 hour 5 minutes gives "01" and "05". TimeSpan.Hours excludes whole
                // days, so 25 hours shows as "01".
                if (course.Test.TimeTaken != null)
                {
                    int showHours = course.Test.TimeTaken.Value.Hours;
                    int showMinutes = course.Test.TimeTaken.Value.Minutes;
                    model.HoursTaken = showHours < 10 ? "0" + showHours : showHours.ToString();
                    model.MinutesTaken = showMinutes < 10 ? "0" + showMinutes : showMinutes.ToString();
                }

                return View("TestResults", model);
            }
        }

        public ActionResult TestResultList()
        {
            using (new NoSecurityScope(_moduleManager))
            {
                this.HandleSession();

                // Only registered courses whose course and test have both ended are listed, newest
                // TestCompleted first, with ties ordered by course title.
                ICourseList courses = _courseManager.GetCourseList(_category.MasterId, CourseListTypes.RegisteredCourses);
                TestResultListModel model = new TestResultListModel()
                {
                    Tests = courses.Courses
                    .Where(x => x.Test != null && x.IsEnded && x.Test.IsEnded)
                    .OrderByDescending(x => x.CourseUser.TestCompleted)
                    .ThenBy(x => x.Course.Title)
                    .ToList()
                };

                return View("TestResultList", model);
            }
        }

        /// <summary>
        /// Returns the course certificate as a PDF download. A courseUserId in the query selects
        /// the course user directly; otherwise the current session decides.
        /// </summary>
        public ActionResult DownloadCertificate(Guid courseId, Guid? courseUserId)
        {
            using (new NoSecurityScope(_moduleManager))
            {
                ILifecycleCourse course = _courseManager.GetCourse(courseId);

                if (course == null)
                {
                    return this.HttpNotFound();
                }

                // If the status/email link is clicked, we may not have a session, so just change the course user.
                // (So we don't have to make the user login.)

                if (courseUserId != null)
                {
                    // This is the path used by the link that FinalizeCourse builds, which carries
                    // courseUserId = CourseUser.MasterId. In this case HandleSession is not
                    // called.
                    course.ChangeCourseUser(courseUserId);
                }
                else
                {
                    this.HandleSession();
                }

                // ToArray copies the whole stream buffer whatever its current position, so the
                // stream does not need to be rewound first.
                MemoryStream pdfStream = _courseManager.GetCertificateStream(course);

                // Each run of characters other than ASCII letters and digits becomes one hyphen:
                // "Intro to C# 101" gives "Intro-to-C-101-certificate.pdf".
                string fileName = Regex.Replace(course.Course.Title, "[^A-Za-z0-9]+", "-") + "-certificate.pdf";
                return File(pdfStream.ToArray(), "application/pdf", fileName);
            }
        }

        /// <summary>
        /// Called when completing the last section of a course with or without a test.
        /// </summary>
        private void FinalizeCourse(ILifecycleCourse course)
        {
            // Stays empty when the course user has no certificate document, so DoFinalize always
            // receives a string and never null.
            string linkToDownloadCertificate = "";

            CourseUser courseUser = course.CourseUser;

            // Url.Action without a protocol gives a relative path. The courseUserId route value is
            // what lets DownloadCertificate work later without a login.
            if (_courseManager.HasCertificateDocument(courseUser.Id))
            {
                linkToDownloadCertificate = this.Url.Action("DownloadCertificate", new
                {
                    courseId = course.Course.MasterId,
                    courseUserId = courseUser.MasterId
                });
            }

            course.DoFinalize(linkToDownloadCertificate);
        }

        /// <summary>
        /// If the user has logged out, redirect to the site root.
        /// </summary>
        private void HandleSession()
        {
            // The redirect is written straight to the Response instead of being returned as an
            // ActionResult, so each action can call this as its first step without changing what
            // it returns.
            string returnUrl = "/";

            if (!_loginSession.IsLoggedIn)
            {
                Response.Redirect(returnUrl);
            }
        }
    }
}
