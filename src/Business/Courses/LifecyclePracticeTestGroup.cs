namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
    using Zalrivel.Sitefinity.LMS.Data.Entities;
    using Zalrivel.Sitefinity.LMS.Data.Interfaces;
    
    /// <summary>
    /// The LifecyclePracticeTestGroup implementation.
    /// </summary>
    public class LifecyclePracticeTestGroup : ILifecyclePracticeTestGroup
    {
        /// <summary>
        /// The _group.
        /// </summary>
        private readonly CourseUserPracticeTestGroup _group;

        /// <summary>
        /// The _test.
        /// </summary>
        private readonly ILifecyclePracticeTest _test;
        
        /// <summary>
        /// The _repo factory.
        /// </summary>
        private readonly IRepositoryFactory _repoFactory;
        
        /// <summary>
        /// The _lifecycle factory.
        /// </summary>
        private readonly ILifecycleFactory _lifecycleFactory;
        
        /// <summary>
        /// The _questions.
        /// </summary>
        private IList<ILifecyclePracticeTestQuestion> _questions;

        /// <summary>
        /// Initializes a new instance of the <see cref="LifecyclePracticeTestGroup"/> class.
        /// </summary>
        /// <param name="test">
        /// The test.
        /// </param>
        /// <param name="group">
        /// The group.
        /// </param>
        /// <param name="repoFactory">
        /// The repo factory.
        /// </param>
        /// <param name="lifecycleFactory">
        /// The lifecycle factory.
        /// </param>
        public LifecyclePracticeTestGroup(ILifecyclePracticeTest test, CourseUserPracticeTestGroup group, IRepositoryFactory repoFactory, ILifecycleFactory lifecycleFactory)
        {
            // All four dependencies are required up front, so Questions can load lazily without
            // checking them again.
            if (test == null)
            {
                throw new ArgumentNullException("test");
            }

            if (group == null)
            {
                throw new ArgumentNullException("group");
            }

            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }

            if (lifecycleFactory == null)
            {
                throw new ArgumentNullException("lifecycleFactory");
            }

            _test = test;
            _group = group;
            _lifecycleFactory = lifecycleFactory;
            _repoFactory = repoFactory;
        }

        /// <summary>
        /// Gets the LifecyclePracticeTest.
        /// </summary>
        public ILifecyclePracticeTest Test
        {
            get
            {
                return _test;
            }
        }

        /// <summary>
        /// Gets the CourseUserPracticeTestGroup object.
        /// </summary>
        public CourseUserPracticeTestGroup Group
        {
            get
            {
                return _group;
            }
        }

        /// <summary>
        /// Gets the questions.
        /// </summary>
        public IList<ILifecyclePracticeTestQuestion> Questions
        {
            get
            {
                if (_questions == null)
                {
                    // Questions are loaded on first access and cached for the life of this object,
                    // in the order the repository returns them.
                    IList<CourseUserPracticeTestQuestion> questions = _repoFactory.CourseUserPracticeTestQuestionRepository.FindByCourseUserPracticeTestGroupId(_group.MasterId);
                    _questions = questions.Select(x => _lifecycleFactory.GetLifecyclePracticeTestQuestion(this, x)).ToList();
                }

                return _questions;
            }
        }
    }
}
