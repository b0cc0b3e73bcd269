/*
 * Stores quest progress as decimal strings, converted through System.Numerics.BigInteger, so
 * values larger than a long can round-trip. QuestInfo defaults to three quests with ids 0, 1 and 2
 * at progress "0". It finds quests by a linear scan on id.
 */
using System.Collections.Generic;
using System.Numerics;

public class QuestProgress {
    public int id;
    public string progress;
    public bool isFinish;
    public bool gotReward;

    public QuestProgress() { }

    public QuestProgress(int i, string p) {
        id = i;
        progress = p;
    }

    public BigInteger GetProgress() {
        // BigInteger.Parse throws on a null or non-numeric string; progress stays null after the
        // parameterless constructor until SetProgress runs.
        return BigInteger.Parse(progress);
    }

    public void SetProgress(BigInteger num) {
        progress = num.ToString();
    }

    public void SetFinish(bool finish) {
        isFinish = finish;
    }

    public void SetGotReward(bool reward) {
        gotReward = reward;
    }

    public bool HasGotReward() {
        return gotReward;
    }

    public bool IsFinish() {
        return isFinish;
    }
}

public class QuestInfo : BaseSaveInfo {
    public List<QuestProgress> currentQuests;
    
    public override void InitDefault() {
        currentQuests = new List<QuestProgress>();
        currentQuests.Add(new QuestProgress(0, "0"));
        currentQuests.Add(new QuestProgress(1, "0"));
        currentQuests.Add(new QuestProgress(2, "0"));
    }

    public void SetGotReward(int id, bool hasGot) {
        // Updates every entry with this id, while GetGotReward reads only the first match; an
        // unknown id is ignored here and reads as false there.
        for (int i = 0; i < currentQuests.Count; i++) {
            if (currentQuests[i].id == id) {
                currentQuests[i].SetGotReward(hasGot);
            }
        }
    }

    public bool GetGotReward(int id) {
        for (int i = 0; i < currentQuests.Count; i++) {
            if (currentQuests[i].id == id) {
                return currentQuests[i].HasGotReward();
            }
        }
        return false;
    }
}
