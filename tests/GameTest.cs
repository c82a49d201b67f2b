using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Tests
{
    // What every game test shares: a fresh save folder named after the test class, set as PlayerPrefs.Folder, and a host to start the game in it.
    public abstract class GameTest : IDisposable
    {
        // The "guideData" of a save written as text, for a player past every guide.
        protected const string PastGuides = "\"guideData\":{\"isStart\":true,\"isUnlockPaint\":true,\"isWorker\":true,\"isAD\":true,"
            + "\"isPassengerFlow\":true,\"isMarket\":true,\"isRacing\":true,\"isGasStation\":true,\"isUnlockUsedCarMarket\":true,"
            + "\"isFirstRacing\":true,\"isPlayRacing\":true,\"isUsedCarMarket\":true,\"isFirstGroupMatch\":true}";

        protected readonly string folder;
        protected readonly GameHost host = new GameHost(TextWriter.Null);
        /// <summary>
        /// Field initialisers run before the constructor body, so the folder and culture kept here
        /// are the ones in use before the test began.
        /// </summary>
        private readonly string oldFolder = PlayerPrefs.Folder;
        private readonly CultureInfo oldCulture = CultureInfo.CurrentCulture;

        protected GameTest()
        {
            // "N" gives the Guid as 32 hex digits without dashes; each test instance gets its own
            // folder, so no two tests share a save.
            folder = Path.Combine(Path.GetTempPath(), GetType().Name + "_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            PlayerPrefs.Folder = folder;
        }

        public virtual void Dispose()
        {
            EngineLoop.Reset();
            PlayerPrefs.Folder = oldFolder;
            CultureInfo.CurrentCulture = oldCulture;
            // The delete is recursive: everything the game wrote into the folder goes with it.
            Directory.Delete(folder, true);
        }

        // A player past the guides (as the guide's exit leaves them), who closed the app just now and got today's login reward.
        protected static PlayerData PlayedSave()
        {
            PlayerData data = new PlayerData();
            data.guideData.ExitGuide();
            data.lastOffTime = DateTime.Now;
            data.loginData = new LoginData();
            data.loginData.loginDay = 1;
            data.loginData.lastTime = DateTime.Now;
            return data;
        }
    }
}
