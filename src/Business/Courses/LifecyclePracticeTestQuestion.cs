/*
 * Wraps one stored practice test question together with the group it belongs to, and loads its
 * choices only when they are first asked for. On that first read of Choices, the repository
 * fetches the choice records for the question. The lifecycle factory then wraps each record, with
 * this question passed in as its parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    /// <summary>
    /// Lifecycle class for course practice test questions.
    /// </summary>
    public class LifecyclePracticeTestQuestion : ILifecyclePracticeTestQuestion
    {
        private readonly ILifecyclePracticeTestGroup _group;
        private readonly CourseUserPracticeTestQuestion _question;
        private readonly IRepositoryFactory _repoFactory;
        private readonly ILifecycleFactory _lifecycleFactory;
        /// <summary>
        /// Stays null until Choices is first read, then holds the cached wrapped list for the life
        /// of this instance.
        /// </summary>
        private IList<ILifecyclePracticeTestQuestionChoice> _choices;


        /// <summary>
        /// Initializes a new instance of the <see cref="LifecyclePracticeTestQuestion"/> class.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="question">The question.</param>
        /// <param name="repoFactory">The repo factory.</param>
        /// <param name="lifecycleFactory">The lifecycle factory.</param>
        /// <exception cref="ArgumentNullException">Thrown when arguments are null.</exception>
        public LifecyclePracticeTestQuestion(ILifecyclePracticeTestGroup group, CourseUserPracticeTestQuestion question, IRepositoryFactory repoFactory, ILifecycleFactory lifecycleFactory)
        {
            // Every argument is checked before any field is assigned, so a constructed instance
            // never holds a null dependency.
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }
            if (question == null)
            {
                throw new ArgumentNullException("question");
            }
            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }
            if (lifecycleFactory == null)
            {
                throw new ArgumentNullException("lifecycleFactory");
            }

            _group = group;
            _question = question;
            _repoFactory = repoFactory;
            _lifecycleFactory = lifecycleFactory;
        }


        /// <summary>
        /// Gets the group.
        /// </summary>
        public ILifecyclePracticeTestGroup Group
        {
            get
            {
                return _group;
            }
        }


        /// <summary>
        /// Gets the question.
        /// </summary>
        public CourseUserPracticeTestQuestion Question
        {
            get
            {
                return _question;
            }
        }


        /// <summary>
        /// Gets the choices.
        /// </summary>
        public IList<ILifecyclePracticeTestQuestionChoice> Choices
        {
            get
            {
                // The repository is queried only once per instance, so choices stored after the
                // first read will not appear in this list.
                if (_choices == null)
                {
                    // Choices are looked up by the question's MasterId. An empty result gives an
                    // empty list, which is cached like any other result.
                    IList<CourseUserPracticeTestChoice> choices = _repoFactory.CourseUserPracticeTestChoiceRepository.FindByCourseUserPracticeTestQuestionId(_question.MasterId);
                    // Passing this lets each choice reach back to the question, and through it to
                    // the group.
                    _choices = choices.Select(x => _lifecycleFactory.GetLifecyclePracticeTestQuestionChoice(this, x)).ToList();
                }

                return _choices;
            }
        }
    }
}
