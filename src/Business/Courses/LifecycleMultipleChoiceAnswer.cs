namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    using System;

    using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
    using Zalrivel.Sitefinity.LMS.Data.Entities;

    /// <summary>
    /// The LifecycleMultipleChoiceAnswer
    /// </summary>
    public class LifecycleMultipleChoiceAnswer : ILifecycleMultipleChoiceAnswer
    {
        /// <summary>
        /// The question.
        /// </summary>
        private readonly ILifecycleQuestion _question;

        /// <summary>
        /// The answer.
        /// </summary>
        private readonly CourseUserMultipleChoiceAnswer _answer;

        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleMultipleChoiceAnswer"/> class.
        /// </summary>
        /// <param name="question">
        /// The question.
        /// </param>
        /// <param name="answer">
        /// The answer.
        /// </param>
        public LifecycleMultipleChoiceAnswer(ILifecycleQuestion question, CourseUserMultipleChoiceAnswer answer)
        {
            // Both references are required, so an answer object always has a parent question and
            // an entity to wrap.
            if (question == null)
            {
                throw new ArgumentNullException("question");
            }

            if (answer == null)
            {
                throw new ArgumentNullException("answer");
            }

            _question = question;
            _answer = answer;
        }

        /// <summary>
        /// Gets the answer.
        /// </summary>
        public CourseUserMultipleChoiceAnswer Answer
        {
            get
            {
                return _answer;
            }
        }

        /// <summary>
        /// Gets the question.
        /// </summary>
        public ILifecycleQuestion Question
        {
            get
            {
                return _question;
            }
        }
    }
}
