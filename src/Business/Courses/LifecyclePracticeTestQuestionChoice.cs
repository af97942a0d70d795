namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    using System;

    using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
    using Zalrivel.Sitefinity.LMS.Data.Entities;

    /// <summary>
    /// The LifecyclePracticeTestQuestionChoice class.
    /// </summary>
    public class LifecyclePracticeTestQuestionChoice : ILifecyclePracticeTestQuestionChoice
    {
        /// <summary>
        /// The _question.
        /// </summary>
        private readonly ILifecyclePracticeTestQuestion _question;

        /// <summary>
        /// The _choice.
        /// </summary>
        private readonly CourseUserPracticeTestChoice _choice;

        /// <summary>
        /// Initializes a new instance of the <see cref="LifecyclePracticeTestQuestionChoice"/> class.
        /// </summary>
        /// <param name="question">
        /// The question.
        /// </param>
        /// <param name="choice">
        /// The choice.
        /// </param>
        public LifecyclePracticeTestQuestionChoice(ILifecyclePracticeTestQuestion question, CourseUserPracticeTestChoice choice)
        {
            // Both references are required, so a choice always points back to the question that
            // owns it.
            if (question == null)
            {
                throw new ArgumentNullException("question");
            }

            if (choice == null)
            {
                throw new ArgumentNullException("choice");
            }

            _question = question;
            _choice = choice;
        }

        /// <summary>
        /// Gets the lifecycle practice test question object.
        /// </summary>
        public ILifecyclePracticeTestQuestion Question
        {
            get
            {
                return _question;
            }
        }

        /// <summary>
        /// Gets the course user practice test question choice object.
        /// </summary>
        public CourseUserPracticeTestChoice Choice
        {
            get
            {
                return _choice;
            }
        }
    }
}
