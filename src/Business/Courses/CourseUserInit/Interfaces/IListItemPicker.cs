/*
 * Contract for choosing a subset of a list, either in its original order or shuffled.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces
{
    public interface IListItemPicker
    {
        IList<TEntity> PickItems<TEntity>(IList<TEntity> fullList, int numberOfItemsToUse, bool randomOrder);
    }
}
