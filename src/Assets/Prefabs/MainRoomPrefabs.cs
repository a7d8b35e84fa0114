/*
 * Fills a MainRoomScreenHandler with the prefabs it shows: seven delayed buttons and five window
 * elements. Each is a standalone prefab asset rather than a child of the screen and is built
 * afresh on each Wire call. Each window element carries its own handler, already wired to the
 * labels, bars and dot animators it needs.
 */
using UnityEngine;

// The buttons and windows the firehouse main room screen shows.
public static class MainRoomPrefabs
{
    public static void Wire(MainRoomScreenHandler handler)
    {
        // The delayed buttons get only a caption here; who they call is left to the handler.
        handler.continueButtonPrefab = PrefabBuilder.DelayedButton("Continue Button", "CONTINUE");
        handler.tweetScoreButtonPrefab = PrefabBuilder.DelayedButton("Tweet Score Button", "TWEET");
        // Two buttons read TWEET, and the rewarded one also carries a "Reward Label" naming the
        // daily reward with the GK symbol, so Tap can match either by "tweet".
        handler.tweetScoreRewardedButtonPrefab = PrefabBuilder.DelayedButton("Tweet Score Rewarded Button", "TWEET");
        PrefabBuilder.Label(handler.tweetScoreRewardedButtonPrefab, "Reward Label", "DAILY " + StoreScreenHandler.GKSymbol + " REWARD");
        handler.goToStoreButtonPrefab = PrefabBuilder.DelayedButton("Go To Store Button", "STORE");
        handler.tutorialButtonPrefab = PrefabBuilder.DelayedButton("Tutorial Button", "TUTORIAL");
        handler.skipStoreButtonPrefab = PrefabBuilder.DelayedButton("Skip Button", "SKIP");
        handler.leaderboardButtonPrefab = PrefabBuilder.DelayedButton("Leaderboard Button", "LEADERBOARD");
        handler.leaderboardElementPrefab = LeaderboardElement();
        handler.textWindowElementPrefab = TextWindowElement();
        handler.endOfLevelWindowElementPrefab = EndOfLevelWindowElement();
        handler.afterActionReportElementPrefab = AfterActionReportElement();
        handler.missionProgressElementPrefab = MissionProgressElement();
    }

    static UIDotDotDot DotDotDot(UILabel label)
    {
        // The dot animator sits on the label's own object and is pointed at that label.
        UIDotDotDot dots = label.gameObject.AddComponent<UIDotDotDot>();
        dots.label = label;
        return dots;
    }

    static GameObject TextWindowElement()
    {
        GameObject root = PrefabAsset.Create("Text Window");
        TextWindowElementHandler handler = root.AddComponent<TextWindowElementHandler>();
        // The text starts empty, with the dot animator tied to it.
        handler.textLabel = PrefabBuilder.Label(root, "Text Window Label", string.Empty);
        handler.textDotDotDotComp = DotDotDot(handler.textLabel);
        return root;
    }

    static GameObject EndOfLevelWindowElement()
    {
        GameObject root = PrefabAsset.Create("End Of Level Window");
        EndOfLevelWindowElementHandler handler = root.AddComponent<EndOfLevelWindowElementHandler>();
        handler.titleLabel = PrefabBuilder.Label(root, "End Of Level Title Label", string.Empty);
        handler.descLabel = PrefabBuilder.Label(root, "End Of Level Desc Label", string.Empty);
        // Only the description gets a dot animator; the title and score are plain labels.
        handler.descDotDotDotComp = DotDotDot(handler.descLabel);
        handler.scoreLabel = PrefabBuilder.Label(root, "End Of Level Score Label", string.Empty);
        return root;
    }

    static GameObject AfterActionReportElement()
    {
        GameObject root = PrefabAsset.Create("After Action Report");
        AfterActionReportElementHandler handler = root.AddComponent<AfterActionReportElementHandler>();
        // Only the title has fixed text; the tip and earned labels start empty.
        PrefabBuilder.Label(root, "After Action Report Title Label", "AFTER ACTION REPORT");
        handler.tipLabel = PrefabBuilder.Label(root, "Smokey Tip Label", string.Empty);
        handler.KEarnedLabel = PrefabBuilder.Label(root, "K Earned Label", string.Empty);
        // The earned bars are sliders with no receiver and no function, unlike the pause screen's
        // volume sliders.
        handler.KEarnedBar = PrefabBuilder.Slider(root, "K Earned Bar", null, string.Empty);
        handler.GKEarnedLabel = PrefabBuilder.Label(root, "GK Earned Label", string.Empty);
        handler.GKEarnedBar = PrefabBuilder.Slider(root, "GK Earned Bar", null, string.Empty);
        return root;
    }

    static GameObject LeaderboardElement()
    {
        GameObject root = PrefabAsset.Create("Leaderboard");
        LeaderboardElementHandler handler = root.AddComponent<LeaderboardElementHandler>();
        // The headers carry fixed text, while the score and celebration labels start empty.
        handler.finalScoreHeader = PrefabBuilder.Label(root, "Final Score Header", "KITTIES RESCUED THIS RUN");
        handler.finalScoreLabel = PrefabBuilder.Label(root, "Final Score Label", string.Empty);
        handler.personalHighScoreHeader = PrefabBuilder.Label(root, "Personal High Score Header", "PERSONAL BEST");
        handler.personalHighScoreLabel = PrefabBuilder.Label(root, "Personal High Score Label", string.Empty);
        handler.newHighScoreCelebrationLabel = PrefabBuilder.Label(root, "High Score Celebration Label", string.Empty);
        return root;
    }

    static GameObject MissionProgressElement()
    {
        GameObject root = PrefabAsset.Create("Mission Progress");
        MissionProgressElementHandler handler = root.AddComponent<MissionProgressElementHandler>();
        handler.nameLabel = PrefabBuilder.Label(root, "Mission Name Label", string.Empty);
        handler.descLabel = PrefabBuilder.Label(root, "Mission Desc Label", string.Empty);
        handler.progressLabel = PrefabBuilder.Label(root, "Mission Progress Label", string.Empty);
        // Progress is shown both as a label and as a slider with no receiver.
        handler.progressBar = PrefabBuilder.Slider(root, "Mission Progress Bar", null, string.Empty);
        return root;
    }
}
