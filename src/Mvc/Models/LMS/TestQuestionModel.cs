/*
 * Carries one answered test question: its id, any free-text answer and the ids of selected
 * answers.
 */
using System;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class TestQuestionModel
    {
        public Guid CourseUserQuestionId { get; set; }
        public string FreeTextAnswer { get; set; }
        public List<Guid> SelectedAnswers { get; set; }
    }
}
