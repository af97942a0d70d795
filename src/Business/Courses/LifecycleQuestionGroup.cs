using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    /// <summary>
    /// Lifecycle class for course test question groups.
    /// </summary>
    public class LifecycleQuestionGroup : ILifecycleQuestionGroup
    {
        /// <summary>
        /// Parent test; its QuestionGroups list drives GroupNumber, TotalGroups and GroupPercent.
        /// </summary>
        private readonly ILifecycleTest _test;
        private readonly CourseUserQuestionGroup _questionGroup;
        private readonly IRepositoryFactory _repoFactory;
        private readonly ILifecycleFactory _lifecycleFactory;
        /// <summary>
        /// Null until Questions is first read; loaded once and cached.
        /// </summary>
        private IList<ILifecycleQuestion> _questions;


        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleQuestionGroup"/> class.
        /// </summary>
        /// <param name="test">The test this question group belongs to.</param>
        /// <param name="questionGroup">The question group.</param>
        /// <param name="repoFactory">The repo factory.</param>
        /// <param name="lifecycleFactory">The lifecycle factory.</param>
        /// <exception cref="ArgumentNullException">Thrown when arguments are null.</exception>
        public LifecycleQuestionGroup(ILifecycleTest test, CourseUserQuestionGroup questionGroup, IRepositoryFactory repoFactory, ILifecycleFactory lifecycleFactory)
        {
            if (test == null)
            {
                throw new ArgumentNullException("test");
            }
            if (questionGroup == null)
            {
                throw new ArgumentNullException("questionGroup");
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
            _questionGroup = questionGroup;
            _repoFactory = repoFactory;
            _lifecycleFactory = lifecycleFactory;
        }


        /// <summary>
        /// Gets the test.
        /// </summary>
        public ILifecycleTest Test
        {
            get
            {
                return _test;
            }
        }


        /// <summary>
        /// Gets the question group.
        /// </summary>
        public CourseUserQuestionGroup QuestionGroup
        {
            get
            {
                return _questionGroup;
            }
        }


        /// <summary>
        /// Gets the question group's questions.
        /// </summary>
        public IList<ILifecycleQuestion> Questions
        {
            get
            {
                if (_questions == null)
                {
                    // Questions are looked up by the group's MasterId and are not reordered here.
                    IList<CourseUserQuestion> questions = _repoFactory.CourseUserQuestionRepository.FindByCourseUserQuestionGroupId(_questionGroup.MasterId);
                    _questions = questions.Select(x => _lifecycleFactory.GetLifecycleQuestion(this, x)).ToList();
                }

                return _questions;
            }
        }


        /// <summary>
        /// Gets the group's number when ordered within the test.
        /// </summary>
        public int GroupNumber
        {
            // Found by reference in the test's list, so this instance must be the one held in
            // Test.QuestionGroups; otherwise IndexOf gives -1 and the number is 0.
            get
            {
                return Test.QuestionGroups.IndexOf(this) + 1;
            }
        }


        /// <summary>
        /// Gets the total number of groups in the test.
        /// </summary>
        public int TotalGroups
        {
            get
            {
                return Test.QuestionGroups.Count;
            }
        }


        /// <summary>
        /// Gets the percentage completion of the test.
        /// </summary>
        public int GroupPercent
        {
            // Rounds up, so 1 of 3 groups gives 33.33 and reports 34, and the last group always
            // reports 100.
            get
            {
                // The decimal cast avoids integer division; with zero groups the division throws
                // DivideByZeroException.
                return Convert.ToInt32(Math.Ceiling(GroupNumber / (decimal)TotalGroups * 100));
            }
        }
    }
}
