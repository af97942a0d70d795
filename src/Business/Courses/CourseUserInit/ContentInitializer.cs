/*
 * Copies a course's learning-package content into records owned by one enrolled user. InitContent
 * finds the package by the course's MasterId. Each Copy method then handles one level, going from
 * sections to subsections, then content pages and practice test groups, then questions and
 * choices. Every copy is inserted under its parent copy's MasterId before recursing, and every
 * progress field starts as not completed. Practice test groups and questions pass through
 * IListItemPicker and are renumbered, while the other levels keep their source Order. The copies
 * are only inserted here, and saving is left to the caller.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using System;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit
{
    public class ContentInitializer : IContentInitializer
    {
        /// <summary>
        /// Shared picker that trims practice test groups and questions to a configured count and
        /// can shuffle them.
        /// </summary>
        readonly IListItemPicker _listItemPicker;
        readonly IRepositoryFactory _repoFactory;

        public ContentInitializer(IRepositoryFactory repoFactory, IListItemPicker listItemPicker)
        {
            this._repoFactory = repoFactory;
            this._listItemPicker = listItemPicker;
        }

        /// <summary>
        /// Both arguments are required, and a course without a learning package throws
        /// NullReferenceException. No copying starts until both checks pass.
        /// </summary>
        public void InitContent(Course course, CourseUser courseUser)
        {
            if (course == null)
            {
                throw new ArgumentNullException("course");
            }
            if (courseUser == null)
            {
                throw new ArgumentNullException("courseUser");
            }

            var learningPackage = _repoFactory.LearningPackageRepository.FindByCourseId(course.MasterId);
            if (learningPackage == null)
            {
                throw new NullReferenceException("No learning package was found for course id = " + course.MasterId);
            }

            CopyCourseUserSections(courseUser, learningPackage);
        }

        private void CopyCourseUserSections(CourseUser courseUser, LearningPackage learningPackage)
        {
            // A package needs at least one section. Empty subsections, pages, groups or choices
            // further down do not throw.
            var lpSections = _repoFactory.LearningPackageSectionRepository.FindByLearningPackageId(learningPackage.MasterId);
            if (lpSections.Count <= 0)
            {
                throw new Exception("No sections were defined in the given learning package.");
            }

            foreach (var lpSection in lpSections)
            {
                // Starts the copy as not completed with no CompletedOn, so the user's progress
                // begins empty.
                var cuSection = new CourseUserSection
                {
                    Title = lpSection.Title,
                    Order = lpSection.Order,
                    Content = lpSection.Content,
                    Completed = false,
                    CompletedOn = null
                };

                // The copy's MasterId is only read after this Insert, both for the header image
                // and as the parent key of subsections, so this step must come first.
                _repoFactory.CourseUserSectionRepository.Insert(courseUser.MasterId, cuSection);

                // The header image is optional, and a null result leaves the user section without
                // one.
                var headerImage = _repoFactory.LearningPackageSectionRepository.GetHeaderImage(lpSection.MasterId);
                if (headerImage != null)
                {
                    _repoFactory.CourseUserSectionRepository.SetHeaderImage(cuSection.MasterId, headerImage);
                }

                CopyCourseUserSubsections(lpSection, cuSection);
            }
        }

        private void CopyCourseUserSubsections(LearningPackageSection lpSection, CourseUserSection cuSection)
        {
            foreach (var lpSubsection in _repoFactory.LearningPackageSubsectionRepository.FindByLearningPackageSectionId(lpSection.MasterId))
            {
                var cuSubsection = new CourseUserSubsection
                {
                    Title = lpSubsection.Title,
                    Order = lpSubsection.Order,
                    Content = lpSubsection.Content,
                    Completed = false,
                    CompletedOn = null
                };

                _repoFactory.CourseUserSubsectionRepository.Insert(cuSection.MasterId, cuSubsection);

                // Content pages and practice test groups both hang off the same user subsection.
                CopyCourseUserContentPages(lpSubsection, cuSubsection);
                CopyPracticeTestGroups(lpSubsection, cuSubsection);
            }
        }

        private void CopyPracticeTestGroups(LearningPackageSubsection lpSubsection, CourseUserSubsection cuSubsection)
        {
            var lpPracticeTestGroups = _repoFactory.PracticeTestGroupRepository.FindByLearningPackageSubsectionId(lpSubsection.MasterId);
            // An unset PracticeTestGroupsToUse becomes 0, which the picker treats as keeping all
            // items. For example, with 5 groups and no limit, all 5 are copied.
            lpPracticeTestGroups = _listItemPicker.PickItems(lpPracticeTestGroups, lpSubsection.PracticeTestGroupsToUse.GetValueOrDefault(), lpSubsection.RandomOrderForPracticeTestGroups);

            for (var i = 0; i < lpPracticeTestGroups.Count; i++)
            {
                var lpPracticeTestGroup = lpPracticeTestGroups[i];
                // Order comes from the position in the picked list, not the source Order, because
                // picking may shuffle or drop items. Picking 3 of 5 groups yields orders 0, 1 and
                // 2.
                var cuPracticeTestGroup = new CourseUserPracticeTestGroup
                {
                    Title = lpPracticeTestGroup.Title,
                    GroupContent = lpPracticeTestGroup.GroupContent,
                    Order = i
                };

                _repoFactory.CourseUserPracticeTestGroupRepository.Insert(cuSubsection.MasterId, cuPracticeTestGroup);
                CopyPracticeTestQuestions(lpPracticeTestGroup, cuPracticeTestGroup);
            }
        }

        private void CopyPracticeTestQuestions(PracticeTestGroup lpPracticeTestGroup, CourseUserPracticeTestGroup cuPracticeTestGroup)
        {
            var lpPracticeTestQuestions = _repoFactory.PracticeTestQuestionRepository.FindByPracticeTestGroupId(lpPracticeTestGroup.MasterId);
            // Questions are picked per group with the same rules: an unset count keeps all, and
            // RandomQuestionOrder shuffles them.
            lpPracticeTestQuestions = _listItemPicker.PickItems(lpPracticeTestQuestions, lpPracticeTestGroup.NumberOfQuestionsToUse.GetValueOrDefault(), lpPracticeTestGroup.RandomQuestionOrder);

            for (var i = 0; i < lpPracticeTestQuestions.Count; i++)
            {
                var lpPracticeTestQuestion = lpPracticeTestQuestions[i];

                var cuPracticeTestQuestion = new CourseUserPracticeTestQuestion
                {
                    Title = lpPracticeTestQuestion.Title,
                    Order = i
                };

                _repoFactory.CourseUserPracticeTestQuestionRepository.Insert(cuPracticeTestGroup.MasterId, cuPracticeTestQuestion);
                CopyPracticeTestChoices(lpPracticeTestQuestion, cuPracticeTestQuestion);
            }
        }

        private void CopyPracticeTestChoices(PracticeTestQuestion lpPracticeTestQuestion, CourseUserPracticeTestQuestion cuPracticeTestQuestion)
        {
            var lpChoices = _repoFactory.PracticeTestChoiceRepository.FindByPracticeTestQuestionId(lpPracticeTestQuestion.MasterId);

            // Unlike questions, every choice is copied in its source Order and starts unselected,
            // with IsCorrect carried over for later grading.
            foreach (var lpChoice in lpChoices)
            {
                var cuChoice = new CourseUserPracticeTestChoice
                {
                    Title = lpChoice.Title,
                    Order = lpChoice.Order,
                    IsCorrect = lpChoice.IsCorrect,
                    Selected = false
                };

                _repoFactory.CourseUserPracticeTestChoiceRepository.Insert(cuPracticeTestQuestion.MasterId, cuChoice);
            }
        }

        private void CopyCourseUserContentPages(LearningPackageSubsection lpSubsection, CourseUserSubsection cuSubsection)
        {
            var lpContentPages = _repoFactory.LearningPackageContentPageRepository.FindByLearningPackageSubsectionId(lpSubsection.MasterId);

            // Each page is copied as not completed, keeping its source Order.
            foreach (var page in lpContentPages)
            {
                var cuContentPage = new CourseUserContentPage
                {
                    Title = page.Title,
                    Content = page.Content,
                    Order = page.Order,
                    Completed = false,
                    CompletedOn = null
                };

                _repoFactory.CourseUserContentPageRepository.Insert(cuSubsection.MasterId, cuContentPage);
            }
        }
    }
}
