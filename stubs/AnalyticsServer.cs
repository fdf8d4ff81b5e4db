// Stand-in for TechMgr's analytics server: each post is recorded as one JSON line in
// analytics.jsonl in the data folder, with the A/B groups, the level list, both session lists and
// whether ConfirmImNotRobot came before it.
using System.IO;
using System.Text.Json;

namespace TechMgr
{
    public static class AnalyticsServer
    {
        private static bool confirmed;

        public static void ConfirmImNotRobot() => confirmed = true;

        public static void PostDataToServer()
        {
            GameDb db = Datastore.GameDb;
            var post = new { confirmedNotRobot = confirmed, db.ABTestType, db.endlessABTestType1, db.endlessABTestType2, db.levelList, db.retrySessionList, db.endlessRetrySessionList };
            Directory.CreateDirectory(Datastore.Folder);
            File.AppendAllText(Path.Combine(Datastore.Folder, "analytics.jsonl"), JsonSerializer.Serialize(post, Datastore.Json) + "\n");
            confirmed = false;
        }
    }
}
