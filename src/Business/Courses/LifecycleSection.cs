using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    /// <summary>
    /// Lifecycle class for course content sections.
    /// </summary>
    public class LifecycleSection : ILifecycleSection
    {
        /// <summary>
        /// Passed down to every subsection the factory creates for this section.
        /// </summary>
        private readonly CourseUser _courseUser;
        private readonly ILifecycleFactory _lifecycleFactory;
        private readonly IRepositoryFactory _repoFactory;
        private readonly CourseUserSection _section;
        private readonly ISectionCompleteSetter _sectionCompleteSetter;
        /// <summary>
        /// Null until Subsections is first read; the cached list is what indexes in
        /// SetCurrentSubsection refer to.
        /// </summary>
        private IList<ILifecycleSubsection> _subsections;


        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleSection" /> class.
        /// </summary>
        /// <param name="courseUser">The course user.</param>
        /// <param name="section">The section.</param>
        /// <param name="lifecycleFactory">The lifecycle factory.</param>
        /// <param name="repoFactory">the repo factory.</param>
        /// <param name="sectionCompleteSetter">The section complete setter.</param>
        /// <exception cref="ArgumentNullException">Thrown when the provided arguments are null.</exception>
        public LifecycleSection(CourseUser courseUser, CourseUserSection section, ILifecycleFactory lifecycleFactory, IRepositoryFactory repoFactory, ISectionCompleteSetter sectionCompleteSetter)
        {
            // All dependencies are required; the setter is only used by MarkComplete but is still
            // checked here.
            if (courseUser == null)
            {
                throw new ArgumentNullException("courseUser");
            }
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            if (lifecycleFactory == null)
            {
                throw new ArgumentNullException("lifecycleFactory");
            }
            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }
            if (sectionCompleteSetter == null)
            {
                throw new ArgumentNullException("sectionCompleteSetter");
            }

            _courseUser = courseUser;
            _section = section;
            _lifecycleFactory = lifecycleFactory;
            _repoFactory = repoFactory;
            _sectionCompleteSetter = sectionCompleteSetter;
        }


        /// <summary>
        /// Gets the CourseUser entity of this section.
        /// </summary>
        public virtual CourseUser CourseUser
        {
            get
            {
                return _courseUser;
            }
        }


        /// <summary>
        /// Gets the section entity.
        /// </summary>
        public virtual CourseUserSection Section
        {
            get
            {
                return _section;
            }
        }


        /// <summary>
        /// Gets all the subsections in this section.
        /// </summary>
        public virtual IList<ILifecycleSubsection> Subsections
        {
            get
            {
                // Loaded once per instance; later reads reuse the same sorted list, so indexes
                // stay stable between calls.
                if (_subsections == null)
                {
                    // Sorting happens after wrapping, by Subsection.Order, so navigation follows
                    // that order rather than repository order.
                    _subsections = _repoFactory.CourseUserSubsectionRepository.FindByCourseUserSectionId(_section.MasterId)
                        .Select(x => _lifecycleFactory.GetLifecycleSubsection(_courseUser, _section, x)).OrderBy(x => x.Subsection.Order).ToList();
                }

                return _subsections;
            }
        }


        /// <summary>
        /// Gets the next subsection given the current subsection.
        /// </summary>
        /// <value>
        /// The next subsection.
        /// </value>
        public virtual ILifecycleSubsection NextSubsection { get; private set; }


        /// <summary>
        /// Gets the current subsection object.
        /// </summary>
        public virtual ILifecycleSubsection CurrentSubsection { get; private set; }


        /// <summary>
        /// Gets the previous subsection given the current subsection.
        /// </summary>
        public virtual ILifecycleSubsection PreviousSubsection { get; private set; }


        /// <summary>
        /// Marks the section as complete.
        /// </summary>
        public virtual void MarkComplete()
        {
            // Completion is delegated entirely to the setter; this object keeps no completed flag
            // of its own.
            _sectionCompleteSetter.MarkComplete(_section);
        }


        /// <summary>
        /// Sets the current subsection.
        /// </summary>
        /// <param name="courseUserSubsectionId">The course user subsection id.</param>
        /// <exception cref="ArgumentException">Thrown when a subsection with the specified ID does not exist in this section.</exception>
        public virtual void SetCurrentSubsection(Guid courseUserSubsectionId)
        {
            // Stays -1 when no subsection matches, which triggers the exception below.
            var currentIndex = -1;

            // Loop through all the subsections
            for (var i = 0; i < Subsections.Count; i++)
            {
                ILifecycleSubsection subsection = Subsections[i];

                // If the specified subsection is found within this section, track its index and set it as the current subsection
                if (subsection.Subsection.MasterId == courseUserSubsectionId)
                {
                    currentIndex = i;
                    CurrentSubsection = subsection;
                    break;
                }
            }

            // If the subsection was not found in this section, throw an exception
            if (currentIndex == -1)
            {
                throw new ArgumentException("The specified section does not exist for this course.");
            }

            // Check to see if the current subsection has a next and previous subsection
            SetNextSubsection(currentIndex);
            SetPreviousSubsection(currentIndex);
        }


        /// <summary>
        /// Sets the previous subsection.
        /// </summary>
        /// <param name="currentIndex">Index of the current subsection.</param>
        private void SetPreviousSubsection(int currentIndex)
        {
            // For the first subsection this is -1, which leaves PreviousSubsection null.
            var previousIndex = currentIndex - 1;

            // If subsection list index falls within bounds of subsection
            // list then a previous exists for the CourseUser
            if (previousIndex >= 0)
            {
                PreviousSubsection = Subsections[previousIndex];
            }
            else
            {
                PreviousSubsection = null;
            }
        }


        /// <summary>
        /// Sets the next subsection.
        /// </summary>
        /// <param name="currentIndex">Index of the current subsection.</param>
        private void SetNextSubsection(int currentIndex)
        {
            // For the last subsection this equals Count, which leaves NextSubsection null.
            var nextIndex = currentIndex + 1;

            // If subsection list index falls within bounds of subsection
            // list then a next exists for the CourseUser
            if (nextIndex < Subsections.Count)
            {
                NextSubsection = Subsections[nextIndex];
            }
            else
            {
                NextSubsection = null;
            }
        }
    }
}
