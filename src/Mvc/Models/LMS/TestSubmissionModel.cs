/*
 * Carries a test submission: course and question group ids, answered questions, submit type, and
 * timer state. Group is read live from Course.Test on every access, so Course and its Test must be
 * set before Group is used.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class TestSubmissionModel
    {
        public Guid CourseId { get; set; }
        public Guid QuestionGroupId { get; set; }
        public List<TestQuestionModel> Questions { get; set; }

        public ILifecycleCourse Course { get; set; }
        public string SubmitType { get; set; }
        public int SecondsRemaining { get; set; }
        public bool TimerEnabled { get; set; }

        /// <summary>
        /// Gets the current group.
        /// </summary>
        public ILifecycleQuestionGroup Group => Course.Test.CurrentQuestionGroup;
    }
}
