using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    /// <summary>
    /// Lifecycle class for subsections.
    /// </summary>
    public class LifecycleSubsection : ILifecycleSubsection
    {
        /// <summary>
        /// Used only by MarkComplete.
        /// </summary>
        private readonly ISubsectionCompleteSetter _completeSetter;
        private readonly CourseUser _courseUser;
        private readonly ILifecycleFactory _lifecycleFactory;
        private readonly IRepositoryFactory _repoFactory;
        private readonly CourseUserSection _section;
        private readonly CourseUserSubsection _subsection;
        /// <summary>
        /// Built once by the factory on first read of PracticeTest and reused afterwards.
        /// </summary>
        private ILifecyclePracticeTest _practiceTest;
        /// <summary>
        /// Null until ContentPages is first read; the cached ordered list drives all page
        /// navigation.
        /// </summary>
        private IList<ILifecycleContentPage> _contentPages;


        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleSubsection" /> class.
        /// </summary>
        /// <param name="courseUser">The course user.</param>
        /// <param name="section">The section.</param>
        /// <param name="subsection">The subsection.</param>
        /// <param name="completeSetter">The complete setter.</param>
        /// <param name="repoFactory">The repo factory.</param>
        /// <param name="lifecycleFactory">The lifecycle factory.</param>
        /// <exception cref="ArgumentNullException">Thrown when arguments are null.</exception>
        public LifecycleSubsection(CourseUser courseUser, CourseUserSection section, CourseUserSubsection subsection, ISubsectionCompleteSetter completeSetter, IRepositoryFactory repoFactory, ILifecycleFactory lifecycleFactory)
        {
            // Every dependency is required up front, including ones only used lazily.
            if (courseUser == null)
            {
                throw new ArgumentNullException("courseUser");
            }
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (subsection == null)
            {
                throw new ArgumentNullException("subsection");
            }
            if (completeSetter == null)
            {
                throw new ArgumentNullException("completeSetter");
            }
            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }
            if (lifecycleFactory == null)
            {
                throw new ArgumentNullException("lifecycleFactory");
            }

            _courseUser = courseUser;
            _section = section;
            _subsection = subsection;
            _completeSetter = completeSetter;
            _repoFactory = repoFactory;
            _lifecycleFactory = lifecycleFactory;
        }


        /// <summary>
        /// Gets the course user.
        /// </summary>
        public virtual CourseUser CourseUser
        {
            get
            {
                return _courseUser;
            }
        }


        /// <summary>
        /// Gets the current section.
        /// </summary>
        public virtual CourseUserSection Section 
        {
            get
            {
                return _section;
            }
        }


        /// <summary>
        /// Gets the current subsection.
        /// </summary>
        public virtual CourseUserSubsection Subsection 
        {
            get
            {
                return _subsection;
            }
        }


        /// <summary>
        /// Gets the content pages in the current subsection.
        /// </summary>
        public virtual IList<ILifecycleContentPage> ContentPages
        {
            get
            {
                if (_contentPages == null)
                {
                    // Pages are sorted by Order before wrapping, so neighbours follow Order rather
                    // than repository order.
                    _contentPages = _repoFactory.CourseUserContentPageRepository.FindByCourseUserSubsectionId(_subsection.MasterId)
                        .OrderBy(x => x.Order).Select(x => _lifecycleFactory.GetLifecycleContentPage(_courseUser, _section, _subsection, x)).ToList();
                }

                return _contentPages;
            }
        }


        /// <summary>
        /// Gets the course practice test.
        /// </summary>
        public ILifecyclePracticeTest PracticeTest
        {
            get
            {
                if (_practiceTest == null)
                {
                    // Only cached when the factory returns a non-null value; a null result means
                    // the factory is called again on the next read.
                    _practiceTest = _lifecycleFactory.GetLifecyclePracticeTest(this);
                }

                return _practiceTest;
            }
        }


        /// <summary>
        /// Gets the content page the user is currently looking at.
        /// </summary>
        public virtual ILifecycleContentPage CurrentContentPage { get; protected set; }


        /// <summary>
        /// Gets the content page the user will go to next based on the user's course path.
        /// </summary>
        public virtual ILifecycleContentPage NextContentPage { get; protected set; }


        /// <summary>
        /// Gets the content page the user would have seen before the current one.
        /// </summary>
        public virtual ILifecycleContentPage PreviousContentPage { get; protected set; }


        /// <summary>
        /// Sets the current content page.
        /// </summary>
        /// <param name="courseUserContentPageId">The course user content page id.</param>
        /// <exception cref="System.NullReferenceException">Couldnt find content page for subsection with master id= + courseUserContentPageId
        /// or
        /// Couldnt find content page for subsection with master id= + courseUserContentPageId</exception>
        public virtual void SetCurrentContentPage(Guid courseUserContentPageId)
        {
            // Set the current content page
            var currentContentPage = ContentPages.FirstOrDefault(x => x.ContentPage.MasterId == courseUserContentPageId);
            // An unknown id throws and leaves the current, previous and next pages as they were.
            if (currentContentPage == null)
            {
                throw new NullReferenceException("Couldnt find content page for subsection with master id=" + courseUserContentPageId);
            }

            CurrentContentPage = currentContentPage;

            // Get the list index for the content page
            var index = ContentPages.IndexOf(currentContentPage);

            // Set the previous content page based on the listed index of the current content page
            if (index > 0)
            {
                PreviousContentPage = ContentPages[index - 1];
            }
            else
            {
                PreviousContentPage = null;
            }

            // Set the next content page based on the listed index of the current content page
            if (index < ContentPages.Count - 1) 
            {
                NextContentPage = ContentPages[index + 1];
            }
            else
            {
                NextContentPage = null;
            }
        }


        /// <summary>
        /// Marks the subsection as complete.
        /// </summary>
        public virtual void MarkComplete()
        {
            // Passes the course user and section along with the subsection; completion state lives
            // with the setter, not in this object.
            _completeSetter.MarkComplete(_courseUser, _section, _subsection);
        }
    }
}
