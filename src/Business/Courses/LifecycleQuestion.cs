using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    /// <summary>
    /// Lifecycle class for individual course test questions.
    /// </summary>
    public class LifecycleQuestion : ILifecycleQuestion
    {
        /// <summary>
        /// Owning group; passed to the factory as the parent of each answer wrapper.
        /// </summary>
        private readonly ILifecycleQuestionGroup _questionGroup;
        private readonly CourseUserQuestion _question;
        private readonly IRepositoryFactory _repoFactory;
        private readonly ILifecycleFactory _lifecycleFactory;
        /// <summary>
        /// Null until Answers is first read; after that the same list is returned for the life of
        /// this object.
        /// </summary>
        private IList<ILifecycleMultipleChoiceAnswer> _answers;


        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleQuestion"/> class.
        /// </summary>
        /// <param name="questionGroup">The question group this question belongs to.</param>
        /// <param name="question">The question.</param>
        /// <param name="repoFactory">The repo factory.</param>
        /// <param name="lifecycleFactory">The lifecycle factory.</param>
        /// <exception cref="ArgumentNullException">Thrown when arguments are null.</exception>
        public LifecycleQuestion(ILifecycleQuestionGroup questionGroup, CourseUserQuestion question, IRepositoryFactory repoFactory, ILifecycleFactory lifecycleFactory)
        {
            // Every dependency is required even though the repository is only touched for multiple
            // choice questions.
            if (questionGroup == null)
            {
                throw new ArgumentNullException("questionGroup");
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

            _questionGroup = questionGroup;
            _question = question;
            _repoFactory = repoFactory;
            _lifecycleFactory = lifecycleFactory;
        }


        /// <summary>
        /// Gets the question group.
        /// </summary>
        public ILifecycleQuestionGroup QuestionGroup
        {
            get
            {
                return _questionGroup;
            }
        }


        /// <summary>
        /// Gets the question.
        /// </summary>
        public CourseUserQuestion Question
        {
            get
            {
                return _question;
            }
        }


        /// <summary>
        /// Gets the list of answers to this multiple choice question.
        /// </summary>
        public IList<ILifecycleMultipleChoiceAnswer> Answers
        {
            get
            {
                if (_answers == null)
                {
                    // Only multiple choice questions query the answer repository; other question
                    // types never hit the database here.
                    if (_question.IsMultipleChoice)
                    {
                        // Answers are looked up by the question's MasterId and kept in repository
                        // order.
                        IList<CourseUserMultipleChoiceAnswer> answers = _repoFactory.CourseUserMultipleChoiceAnswerRepository.FindByCourseUserQuestionId(_question.MasterId);
                        _answers = answers.Select(x => _lifecycleFactory.GetLifecycleMultipleChoiceAnswer(this, x)).ToList();
                    }
                    else
                    {
                        // Non multiple choice questions get an empty list rather than null, so
                        // callers can always enumerate or count Answers.
                        _answers = new List<ILifecycleMultipleChoiceAnswer>();
                    }
                }

                return _answers;
            }
        }
    }
}
