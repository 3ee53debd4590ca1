// Stand-in for the Google Play Games service (achievements and leaderboards): nothing is sent
// anywhere. It keeps what it was told so that a run can read it; see README.md.
using System.Collections.Generic;

public class GooglePlay
{
    public static readonly GooglePlay Instance = new GooglePlay();

    public string achievement2 = "achievement2", achievement3 = "achievement3", achievement4 = "achievement4",
        achievement5 = "achievement5", achievement6 = "achievement6", achievement7 = "achievement7",
        achievement8 = "achievement8", achievement9 = "achievement9", achievement10 = "achievement10",
        achievement11 = "achievement11", achievement12 = "achievement12", achievement13 = "achievement13",
        achievement14 = "achievement14", achievement15 = "achievement15", achievement19 = "achievement19",
        achievement20 = "achievement20", achievement21 = "achievement21";

    public readonly Dictionary<string, int> increments = new Dictionary<string, int>();
    public readonly HashSet<string> unlocked = new HashSet<string>();
    public bool signedIn = true;
    public int achievementsShown, leaderboardShown, currentLevelRatings, totalRatings;

    public void AchievementIncrement(string id, int steps)
    {
        int total;
        increments.TryGetValue(id, out total);
        increments[id] = total + steps;
    }

    public void AchivementUnlock(string id) { unlocked.Add(id); }

    public void SignOut() { signedIn = false; }

    public void ShowAchives() { achievementsShown++; }

    public void ShowLeaderboardTotal() { leaderboardShown++; }

    public void CurrentLevelRatingPlus() { currentLevelRatings++; }

    public void TotalRatingPlus() { totalRatings++; }
}
