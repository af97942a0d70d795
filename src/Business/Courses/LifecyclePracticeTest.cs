namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
    using Zalrivel.Sitefinity.LMS.Data.Entities;
    using Zalrivel.Sitefinity.LMS.Data.Interfaces;

    #endregion

    /// <summary>
    /// The LifecyclePracticeTest class.
    /// </summary>
    public class LifecyclePracticeTest : ILifecyclePracticeTest
    {
        /// <summary>
        /// The _ subsection.
        /// </summary>
        private readonly ILifecycleSubsection _subsection;
        
        /// <summary>
        /// The _repo factory.
        /// </summary>
        private readonly IRepositoryFactory _repoFactory;
        
        /// <summary>
        /// The _lifecycle factory.
        /// </summary>
        private readonly ILifecycleFactory _lifecycleFactory;

        /// <summary>
        /// The _group.
        /// </summary>
        private IList<ILifecyclePracticeTestGroup> _groups;

        /// <summary>
        /// Initializes a new instance of the <see cref="LifecyclePracticeTest"/> class.
        /// </summary>
        /// <param name="subsection">
        /// The subsection.
        /// </param>
        /// <param name="repoFactory">
        /// The repo factory.
        /// </param>
        /// <param name="lifecycleFactory">
        /// The lifecycle factory.
        /// </param>
        public LifecyclePracticeTest(ILifecycleSubsection subsection, IRepositoryFactory repoFactory, ILifecycleFactory lifecycleFactory)
        {
            if (subsection == null)
            {
                throw new ArgumentNullException("subsection");
            }

            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }

            if (lifecycleFactory == null)
            {
                throw new ArgumentNullException("lifecycleFactory");
            }

            _subsection = subsection;
            _repoFactory = repoFactory;
            _lifecycleFactory = lifecycleFactory;
        }

        /// <summary>
        /// Gets the groups.
        /// </summary>
        public virtual IList<ILifecyclePracticeTestGroup> Groups
        {
            get
            {
                if (_groups == null)
                {
                    // Groups are loaded once per instance, in the order the repository returns
                    // them; no sort is applied, so navigation order depends on that order.
                    IList<CourseUserPracticeTestGroup> groups = _repoFactory.CourseUserPracticeTestGroupRepository.FindByCourseUserSubsectionId(_subsection.Subsection.MasterId);
                    _groups = groups.Select(x => _lifecycleFactory.GetLifecyclePracticeTestGroup(this, x)).ToList();
                }

                return _groups;
            }
        }

        /// <summary>
        /// Gets the subsection.
        /// </summary>
        public ILifecycleSubsection Subsection
        {
            get
            {
                return _subsection;
            }
        }

        /// <summary>
        /// Gets the current group.
        /// </summary>
        public ILifecyclePracticeTestGroup CurrentGroup { get; protected set; }

        /// <summary>
        /// Gets the next group.
        /// </summary>
        public ILifecyclePracticeTestGroup NextGroup { get; protected set; }
        
        /// <summary>
        /// Gets the previous group.
        /// </summary>
        public ILifecyclePracticeTestGroup PreviousGroup { get; protected set; }

        /// <summary>
        /// Sets the current group.
        /// </summary>
        /// <param name="cuPracticeTestGroupId">
        /// The cu practice test group id.
        /// </param>
        /// <exception cref="NullReferenceException">
        /// </exception>
        public void SetCurrentGroup(Guid cuPracticeTestGroupId)
        {
            // If two groups share the same MasterId, the first one wins.
            this.CurrentGroup = this.Groups.Where(x => x.Group.MasterId == cuPracticeTestGroupId).FirstOrDefault();
            if (CurrentGroup == null)
            {
                // A missing group raises NullReferenceException, not ArgumentException as in
                // LifecycleCourse.SetCurrentSection, and CurrentGroup is left null.
                throw new NullReferenceException("Couldnt find group in this practice test with master id = " + cuPracticeTestGroupId);
            }

            // IndexOf finds the group again by reference, which works because CurrentGroup was
            // taken from this same cached list.
            int currentIndex = this.Groups.IndexOf(this.CurrentGroup);

            // set previous group
            if (currentIndex == 0)
            {
                this.PreviousGroup = null;
            }
            else
            {
                this.PreviousGroup = this.Groups[currentIndex - 1];
            }

            // set next group
            if (currentIndex == this.Groups.Count - 1)
            {
                this.NextGroup = null;
            }
            else
            {
                this.NextGroup = this.Groups[currentIndex + 1];
            }
        }
    }
}
