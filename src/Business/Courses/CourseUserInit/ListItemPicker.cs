/*
 * Returns a new list holding either all items or just the first numberOfItemsToUse, after an
 * optional shuffle. The shuffle sorts on a fresh Guid per item. The input list is never modified.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit
{
    public class ListItemPicker : IListItemPicker
    {
        public IList<TEntity> PickItems<TEntity>(IList<TEntity> fullList, int numberOfItemsToUse, bool randomOrder)
        {
            if (fullList == null)
            {
                throw new ArgumentNullException("fullList");
            }

            var retVal = randomOrder ? fullList.OrderBy(x => Guid.NewGuid()).ToList() : fullList.ToList();
            // Zero, a negative count, or a count at least the list size keeps every item. With 5
            // items, a count of 3 keeps 3.
            if (numberOfItemsToUse > 0 && numberOfItemsToUse < fullList.Count)
            {
                retVal = retVal.Take(numberOfItemsToUse).ToList();
            }
            return retVal;
        }
    }
}
