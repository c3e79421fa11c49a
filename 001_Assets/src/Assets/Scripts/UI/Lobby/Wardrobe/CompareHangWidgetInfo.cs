/*
 * Orders hang widgets for sorting. Four checks run in turn on each Id, and the first check that
 * differs decides: the item for which it holds sorts first. If all four agree, the items are
 * ordered by ascending Priority.
 */
using System.Collections.Generic;

public class CompareHangWidgetInfo : IComparer<HangWidgetInfo>
{
    public int Compare(HangWidgetInfo a, HangWidgetInfo b)
    {
        bool ownedA = LocalPlayerDatabase.IsPendantOwnedAndCanUse(a.Id);
        if (ownedA != LocalPlayerDatabase.IsPendantOwnedAndCanUse(b.Id))
        {
            return ownedA ? -1 : 1;
        }

        bool renewA = LocalPlayerDatabase.IsCanRenewPendant(a.Id);
        if (renewA != LocalPlayerDatabase.IsCanRenewPendant(b.Id))
        {
            return renewA ? -1 : 1;
        }

        bool overdueA = LocalPlayerDatabase.IsOverduePendant(a.Id);
        if (overdueA != LocalPlayerDatabase.IsOverduePendant(b.Id))
        {
            return overdueA ? -1 : 1;
        }

        bool openA = LocalPlayerDatabase.ThePendantIsOpenUp(a.Id);
        if (openA != LocalPlayerDatabase.ThePendantIsOpenUp(b.Id))
        {
            return openA ? -1 : 1;
        }

        // Example: Priority 3 against 5 gives a negative result, so the 3 sorts first.
        return a.Priority.CompareTo(b.Priority);
    }
}
