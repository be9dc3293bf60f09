/*
 * Holds the high-score table in memory and moves it to and from an XML file through the storage
 * manager's container, one step per frame. Load and save calls only set a request. Update then
 * walks the stage from requesting a container, to waiting for it, to one frame of reading or
 * writing, to releasing it and going idle. A save asked for while a request is under way is kept
 * in a flag and started once the stage is idle again; a load asked for then is dropped. AddScore
 * places a score in the table and asks for a save.
 */
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace Glowbz
{
    // Keeps the high-score table, read from and written to the storage container.
    public class HighScoreManager : GameComponent
    {
        private const string filename = "highscores.xml";

        /// <summary>
        /// Advances at most one step per Update; Request starts new work only when this is Idle.
        /// </summary>
        private StorageStage stage;
        private bool saving, saveWaiting;

        private HighScoreList highScores;
        private XmlSerializer xml;
        private StorageContainer container;

        private StorageManager storageManager;

        public HighScoreList HighScores { get { return highScores; } }

        public HighScoreManager()
            : base()
        {
            // The table gets default entries at once, so HighScores can be read before any load,
            // and keeps them when no file exists yet.
            xml = new XmlSerializer(typeof(HighScoreList));
            highScores = new HighScoreList();
            highScores.CreateDefaultEntries();
        }

        public override void Start()
        {
            // The storage manager's game object must already be in the scene when Start runs.
            storageManager = SceneManager.GetGameObject(Template.StorageManager).GetComponent<StorageManager>();
        }

        public override void Update(float time)
        {
            switch (stage)
            {
                case StorageStage.RequestingContainer:
                    // Moves on only once the storage manager accepts the request; otherwise it
                    // asks again next frame.
                    if (storageManager.RequestStorageContainer())
                        stage = StorageStage.WaitingForContainer;
                    break;
                case StorageStage.WaitingForContainer:
                    // Null means the container isn't ready yet, so the stage stays here and polls
                    // again next frame.
                    container = storageManager.BeginStorageContainerUse();
                    if (container != null)
                        stage = StorageStage.Busy;
                    break;
                case StorageStage.Busy:
                    if (saving)
                    {
                        // A save replaces the whole file with the current table.
                        using (Stream stream = container.CreateFile(filename))
                            xml.Serialize(stream, highScores);
                    }
                    else if (container.FileExists(filename))
                    {
                        using (Stream stream = container.OpenFile(filename, FileMode.Open))
                        {
                            try
                            {
                                // A file that doesn't parse is reported on the console and the
                                // table already in memory is kept.
                                highScores = xml.Deserialize(stream) as HighScoreList;
                            }
                            catch (System.InvalidOperationException e)
                            {
                                System.Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                            }
                        }
                    }
                    // The container is released one frame later, from the Done stage.
                    stage = StorageStage.Done;
                    break;
                case StorageStage.Done:
                    storageManager.EndStorageContainerUse();
                    stage = StorageStage.Idle;
                    // Only a queued save is replayed; since the stage is Idle by now, Request
                    // starts it at once.
                    if (saveWaiting)
                    {
                        saveWaiting = false;
                        Request(true);
                    }
                    break;
            }
        }

        public void LoadHighScores()
        {
            Request(false);
        }

        /// <summary>
        /// Inserts a score at its place in the table and writes the table back.
        /// </summary>
        /// <returns>The place in the table, or -1 when the score doesn't enter it.</returns>
        public int AddScore(string name, long score, int level)
        {
            int index = 0;
            // Walks past every entry whose score is equal or higher, so a tie goes below the older
            // entries: with 5000, 3000, 3000 in the table and a new 3000, index ends at 3.
            while (index < highScores.Scores.Count && highScores.Scores[index].Score >= score)
                index++;

            // A place at or beyond MaxHighScores is off the table, so nothing is inserted or
            // saved.
            if (index >= HighScoreList.MaxHighScores)
                return -1;

            highScores.Insert(index, name, score, level);
            Request(true);
            return index;
        }

        private void Request(bool save)
        {
            if (stage == StorageStage.Idle)
            {
                saving = save;
                stage = StorageStage.RequestingContainer;
            }
            else
                saveWaiting |= save; // started once the request in progress is done
        }
    }
}
