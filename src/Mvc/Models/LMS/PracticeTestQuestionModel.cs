/*
 * Carries one practice test question's id together with the ids of the choices the learner
 * selected.
 */
using System;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class PracticeTestQuestionModel
    {
        public Guid CourseUserPracticeTestQuestionId { get; set; }
        public List<Guid> SelectedChoices { get; set; }
    }
}
