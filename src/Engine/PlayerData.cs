using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Engine
{
    /// <summary>
    /// One turret's upgrade level, ammunition and the stats that follow from its level.
    /// </summary>
    public class TurretData
    {
        public int TurretNo;
        /// <summary>
        /// 0 while locked, 1 to 6 once unlocked.
        /// </summary>
        public int Level;
        /// <summary>
        /// Rounds left, up to 500; -1 never runs out.
        /// </summary>
        public int Amount;
        public float Damage;
        public float FireSpeed;
        public float FireRateTime;
        public float ReloadTime;
        /// <summary>
        /// Rounds in one magazine.
        /// </summary>
        public int FireCount;

        /// <summary>
        /// The price of the next upgrade, indexed by the current level.
        /// </summary>
        public List<int> UpgradePrices
        {
            get { return new List<int> { 0, 500 * TurretNo, 1000 * TurretNo, 2000 * TurretNo, 3500 * TurretNo, 5000 * TurretNo }; }
        }

        public void UpdateLevel(int pLevel)
        {
            Damage = (0.25f + 0.25f * TurretNo) * (1f + 0.2f * (pLevel - 1));
            FireSpeed = 150f + 20f * TurretNo + 10f * pLevel;
            FireRateTime = System.Math.Max(0.08f, 0.3f - 0.02f * TurretNo - 0.01f * pLevel);
            ReloadTime = 2f - 0.1f * pLevel;
            FireCount = 6 + TurretNo + pLevel;
        }
    }

    /// <summary>
    /// One tank's upgrade level; its speed and armour follow from the level.
    /// </summary>
    public class TankData
    {
        public int TankNo;
        /// <summary>
        /// -1 while locked, 1 to 4 once unlocked.
        /// </summary>
        public int Level;

        /// <summary>
        /// Simulation units per second.
        /// </summary>
        public float Speed
        {
            get { return 2f + 0.3f * (TankNo - 1) + 0.2f * (System.Math.Max(Level, 1) - 1); }
        }

        public float MaxLife
        {
            get { return 100 + 25 * (TankNo - 1) + 20 * (System.Math.Max(Level, 1) - 1); }
        }

        public List<int> UpgradePrices
        {
            get { return new List<int> { 0, 1500 * TankNo, 3000 * TankNo, 5000 * TankNo }; }
        }
    }

    /// <summary>
    /// The player's coins, progress, items and purchases, kept across restarts. Level counts the
    /// levels cleared for the first time. Unlock levels of 0 are open from the start, and 999 can
    /// only be bought with coins.
    /// </summary>
    public class PlayerData
    {
        [JsonInclude]
        private int coins = 500;

        public int Level;
        public bool IsHasPurchase;
        public bool IsTeached;

        public List<TurretData> Turrets = new List<TurretData>();
        public List<TankData> Tanks = new List<TankData>();
        public int SelectedTankIndex;
        /// <summary>
        /// Indexes into Turrets; -1 is no turret.
        /// </summary>
        public int SelectedTurretSecondIndex = -1;
        public int SelectedTurretThirdIndex = -1;

        /// <summary>
        /// Dynamite, frozen, mine, molotov, fireball, missile, carpet, nuke.
        /// </summary>
        public List<int> Bombs = new List<int> { 0, 0, 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Double power, shield, drill, wolf.
        /// </summary>
        public List<int> Others = new List<int> { 0, 0, 0, 0 };

        public List<bool> TurretUnlockStatus = new List<bool> { true, false, false, false, false, false, false, false };
        public List<bool> TankUnlockStatus = new List<bool> { true, false, false, false, false };
        public List<bool> BombUnlockedState = new List<bool> { true, false, false, false, false, false, false, false };
        public List<bool> OtherUnlockedState = new List<bool> { false, false, false, false };

        [JsonIgnore]
        public List<int> TurretUnlockLevel = new List<int> { 0, 3, 8, 15, 25, 40, 60, 999 };
        [JsonIgnore]
        public List<int> TurretUnlockPrices = new List<int> { 0, 1500, 4000, 8000, 15000, 25000, 40000, 80000 };
        [JsonIgnore]
        public List<int> TankUnlockLevel = new List<int> { 0, 10, 30, 55, 999 };
        [JsonIgnore]
        public List<int> TankUnlockPrices = new List<int> { 0, 6000, 20000, 40000, 90000 };
        [JsonIgnore]
        public List<int> BombNeededLevels = new List<int> { 0, 2, 4, 6, 10, 14, 20, 999 };
        [JsonIgnore]
        public List<int> BombUnlockPrices = new List<int> { 0, 500, 1000, 1500, 2500, 3500, 5000, 12000 };
        [JsonIgnore]
        public List<int> BombPrices = new List<int> { 100, 150, 150, 200, 300, 400, 600, 1500 };
        [JsonIgnore]
        public List<int> OtherNeededLevels = new List<int> { 1, 5, 9, 13 };
        [JsonIgnore]
        public List<int> OtherUnlockPrices = new List<int> { 800, 1500, 2500, 4000 };
        [JsonIgnore]
        public List<int> OtherPrices = new List<int> { 250, 300, 400, 500 };

        public PlayerData()
        {
            for (int i = 0; i < 8; i++)
            {
                Turrets.Add(new TurretData { TurretNo = i + 1, Level = i == 0 ? 1 : 0, Amount = i == 0 ? -1 : 100 });
                Turrets[i].UpdateLevel(System.Math.Max(Turrets[i].Level, 1));
            }
            for (int i = 0; i < 5; i++)
                Tanks.Add(new TankData { TankNo = i + 1, Level = i == 0 ? 1 : -1 });
        }

        public TankData SelectedTank
        {
            get { return Tanks[SelectedTankIndex]; }
        }

        public int GetCoins()
        {
            return coins;
        }

        public void ApplyCoins(int pCoins)
        {
            coins += pCoins;
        }

        public void DecreaseCoins(int pCoins)
        {
            coins -= pCoins;
        }

        public void GetData()
        {
            SaveFile.Read(this);
        }

        public void SetData()
        {
            SaveFile.Write(this);
        }
    }
}
