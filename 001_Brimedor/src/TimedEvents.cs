/*
 * Static queries over the timed-event rules: all of them, or only those available now. A rule
 * counts as available when its time window contains the current UTC time and both the account age
 * and the time since the last premium purchase, in whole days, do not exceed the rule's day
 * limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;


// ReSharper disable RedundantDefaultMemberInitializer
// ReSharper disable UnusedMember.Local
// ReSharper disable UnusedAutoPropertyAccessor.Global

public class TimedEvents : Singleton<TimedEvents>
{
    public static IEnumerable<TimedEventRule> AllTimedEvents { get { return Rules.TimedEvents.Values; } }

    public static IEnumerable<TimedEventRule> AllAvailableNow { get { return Rules.TimedEvents.Values.Where(Available); } }

    static bool Available(TimedEventRule rule)
    {
        if (!rule.AvailableAt(Clock.UtcNow)) return false;
        // TimeSpan.Days truncates to whole days. Example: a limit of 7 excludes an account 10 days
        // old (7 < 10) but keeps one 7 days old.
        if (rule.DaysSinceAccountCreation < AccountAge.Days) return false;
        if (rule.DaysSinceLastPremiumPurchase < PremiumPurchasedAge.Days) return false;
        return true;
    }

    public static bool IsAvailableNow(string timedEventName)
    {
        TimedEventRule rule = Get(timedEventName);
        if (rule == null) return false;
        // Checks only the time window, not the day limits, so it can return true for an event that
        // AllAvailableNow leaves out.
        return rule.AvailableAt(Clock.UtcNow);
    }

    static TimedEventRule Get(string timedEventName)
    {
        return Rules.TimedEvents.TryGetValue(timedEventName);
    }

    public static TimeSpan AccountAge { get { return Clock.UtcNow - Singleton<GameProgress>.Instance.Data.UtcCreatedTime; } }

    public static TimeSpan PremiumPurchasedAge { get { return Clock.UtcNow - Singleton<GameProgress>.Instance.Data.UtcLastPremiumPurchaseTime; } }
}
