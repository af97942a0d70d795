/*
 * Wraps one user's enrollment in a course and exposes the state of its final test: whether a test
 * exists, its question groups, points, start and end times, movement between groups, and timing.
 * Start and end are kept as timestamps on the course-user record, and each change is saved at once
 * through the repository factory. Question groups and the point total are loaded on first access
 * and cached for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class LifecycleTest : ILifecycleTest
    {
        private readonly ILifecycleCourse _course;
        private readonly IRepositoryFactory _repoFactory;
        private readonly ILifecycleFactory _lifecycleFactory;
        private readonly ITestTimer _testTimer;
        /// <summary>
        /// Built on the first read of QuestionGroups and kept from then on; its order decides the
        /// previous and next neighbours in SetCurrentQuestionGroup.
        /// </summary>
        private IList<ILifecycleQuestionGroup> _groups;
        private decimal? _totalPoints;

        public LifecycleTest(
            ILifecycleCourse course,
            IRepositoryFactory repoFactory,
            ILifecycleFactory lifecycleFactory,
            ITestTimer testTimer)
        {
            if (course == null) throw new ArgumentNullException("course");
            if (repoFactory == null) throw new ArgumentNullException("repoFactory");
            if (lifecycleFactory == null) throw new ArgumentNullException("lifecycleFactory");
            if (testTimer == null) throw new ArgumentNullException("testTimer");

            _course = course;
            _repoFactory = repoFactory;
            _lifecycleFactory = lifecycleFactory;
            _testTimer = testTimer;
        }

        public virtual bool HasTest
        {
            // Queries the repository by the course's master id on every read instead of caching,
            // so a test added later is seen.
            get { return _repoFactory.TestRepository.FindByCourseId(_course.Course.MasterId) != null; }
        }

        #region ILifecycleTest Members

        public virtual ILifecycleCourse Course
        {
            get { return _course; }
        }

        public virtual IList<ILifecycleQuestionGroup> QuestionGroups
        {
            get
            {
                if (_groups == null)
                {
                    // Groups belong to the course user and are found by the course-user master id;
                    // the lifecycle factory wraps each one with this test as its owner.
                    IList<CourseUserQuestionGroup> courseUserQuestionGroups = _repoFactory.CourseUserQuestionGroupRepository.FindByCourseUserId(_course.CourseUser.MasterId);
                    _groups = courseUserQuestionGroups.Select(x => _lifecycleFactory.GetLifecycleQuestionGroup(this, x)).ToList();
                }
                return _groups;
            }
        }

        public virtual decimal PercentAchieved
        {
            get
            {
                // A test worth no points, including one with no groups, counts as fully achieved
                // instead of dividing by zero.
                if (TotalPoints == 0m) return 100.0m;
                // A missing PointsAchieved counts as zero; for example, 15 achieved out of a total
                // of 20 gives 15 / 20 * 100 = 75.
                return (_course.CourseUser.PointsAchieved ?? 0) / TotalPoints * 100.0m;
            }
        }

        public virtual bool IsStarted
        {
            get { return _course.CourseUser.TestStarted != null; }
        }

        public virtual void BeginTest()
        {
            // Starting twice is rejected, so the first start time, which TimeTaken measures from,
            // is never moved.
            if (_course.CourseUser.TestStarted != null)
            {
                throw new InvalidOperationException("The test is already started.");
            }

            _course.CourseUser.TestStarted = DateTime.Now;
            _repoFactory.CourseUserRepository.Update(_course.CourseUser);
            _repoFactory.SaveChanges();
        }

        public virtual bool IsEnded
        {
            get { return _course.CourseUser.TestCompleted != null; }
        }

        public virtual void EndTest()
        {
            if (_course.CourseUser.TestCompleted != null)
            {
                throw new InvalidOperationException("The test is already ended.");
            }

            _course.CourseUser.TestCompleted = DateTime.Now;
            _repoFactory.CourseUserRepository.Update(_course.CourseUser);
            _repoFactory.SaveChanges();
        }

        public virtual ILifecycleQuestionGroup CurrentQuestionGroup { get; private set; }

        public virtual ILifecycleQuestionGroup NextQuestionGroup { get; private set; }

        public virtual ILifecycleQuestionGroup PreviousQuestionGroup { get; private set; }

        public virtual decimal TotalPoints
        {
            get
            {
                if (!_totalPoints.HasValue)
                {
                    // Sums Points over every question in every group; the result is cached, so
                    // later changes to the groups do not alter it.
                    _totalPoints = 0m;
                    foreach (var group in this.QuestionGroups)
                    {
                        foreach (var question in group.Questions)
                        {
                            _totalPoints += question.Question.Points;
                        }
                    }
                }
                return _totalPoints.Value;
            }
        }

        public TimeSpan? TimeTaken
        {
            get
            {
                // Only a test with both timestamps has a duration; for example, a start at 10:00
                // and completion at 10:25 give 25 minutes.
                if (_course.CourseUser.TestCompleted == null || _course.CourseUser.TestStarted == null)
                {
                    return null;
                }
                return _course.CourseUser.TestCompleted.Value - _course.CourseUser.TestStarted.Value;
            }
        }

        public virtual void SetCurrentQuestionGroup(Guid courseUserQuestionGroupId)
        {
            // Neighbours are cleared first so none from an earlier call remain, even when the
            // lookup below fails.
            NextQuestionGroup = null;
            PreviousQuestionGroup = null;

            this.CurrentQuestionGroup = QuestionGroups.FirstOrDefault(x => x.QuestionGroup.MasterId == courseUserQuestionGroupId);
            if (CurrentQuestionGroup == null)
            {
                // CurrentQuestionGroup is already null by this point, so a failed lookup leaves no
                // group selected.
                throw new NullReferenceException("Couldnt find question group with master id = " + courseUserQuestionGroupId);
            }

            // With groups A, B, C, selecting B sets Previous to A and Next to C; selecting A
            // leaves Previous null and sets Next to B.
            int index = QuestionGroups.IndexOf(CurrentQuestionGroup);
            if (index > 0)
            {
                PreviousQuestionGroup = QuestionGroups[index - 1];
            }
            if (index < QuestionGroups.Count - 1)
            {
                NextQuestionGroup = QuestionGroups[index + 1];
            }
        }

        public TimeSpan? GetTimeRemaining()
        {
            // Both timing queries go to the injected timer for this course; this class holds no
            // timing logic of its own.
            return _testTimer.GetTimeRemaining(_course);
        }

        public bool GetIsTimedOut()
        {
            return _testTimer.GetIsTimedOut(_course);
        }

        #endregion
    }
}
