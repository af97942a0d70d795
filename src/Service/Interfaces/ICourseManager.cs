/*
 * Declares the course service. After GetCourseList, GetCourse loads one ILifecycleCourse. Most
 * other methods take that course as input to resolve content, navigation and lifecycle nodes, save
 * answers, process results, reset the test or build a certificate. The exceptions are
 * HasCertificateDocument, which takes a course-user id, and the two save methods, which take a
 * group.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Zalrivel.Sitefinity.LMS.Service.Interfaces
{
    public interface ICourseManager
    {
        ICourseList GetCourseList(Guid categoryId, CourseListTypes type);
        ILifecycleCourse GetCourse(Guid courseId);
        /// <summary>
        /// The section, subsection and content page ids are nullable, so callers may leave any of
        /// them unset.
        /// </summary>
        DisplayContent GetDisplayContent(ILifecycleCourse course, Guid? cuSectionId, Guid? cuSubsectionId, Guid? cuContentPageId);
        NavTreeItem GetNavTree(ILifecycleCourse course);
        DirectionalNavigationItem GetDirectionalNavigation(ILifecycleCourse course, Guid? cuSectionId, Guid? cuSubsectionId, Guid? cuContentPageId);

        ILifecycleSection GetLifecycleSection(ILifecycleCourse course, Guid cuSectionId);
        ILifecycleSubsection GetLifecycleSubsection(ILifecycleCourse course, Guid cuSectionId, Guid cuSubsectionId);
        /// <summary>
        /// Each narrower lookup also takes the ids of every enclosing level.
        /// </summary>
        ILifecycleContentPage GetLifecycleContentPage(ILifecycleCourse course, Guid cuSectionId, Guid cuSubsectionId, Guid cuContentPageId);

        void SavePracticeTestAnswers(ILifecyclePracticeTestGroup group, IList<Guid> selectedCourseUserPracticeTestChoiceMasterIds);
        /// <summary>
        /// Unlike practice tests, this takes free-text answers as well as selected choice ids.
        /// </summary>
        void SaveTestAnswers(ILifecycleQuestionGroup group, IList<Guid> selectedCourseUserMCAnswerIds, IList<FreeTextAnswer> freeTextAnswers);
        void ProcessTestResults(ILifecycleCourse course);
        
        CourseAddress FindFirstIncompleteAddress(ILifecycleCourse course);

        void ResetTest(ILifecycleCourse course);

        MemoryStream GetCertificateStream(ILifecycleCourse course);
        /// <summary>
        /// Takes a course-user id, not an ILifecycleCourse.
        /// </summary>
        bool HasCertificateDocument(Guid courseUserId);
    }
}
