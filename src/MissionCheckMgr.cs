using System;
using System.Collections.Generic;

// Mission progress per type, kept across scenes for the running session.
public class MissionCheckMgr : MonoSingletonBase<MissionCheckMgr>
{
    private readonly Dictionary<MissionType, int> progressDict = new Dictionary<MissionType, int>();

    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Counted missions (ads watched, kills, first places, fly boxes): each report adds to the count.
    public void CheckMission(MissionType missionType, int count)
    {
        progressDict[missionType] = GetProgress(missionType) + count;
    }

    // Endless-race missions are met within one run: the best run's value is kept.
    public void CheckDisctanceMission(MissionType missionType, int value)
    {
        progressDict[missionType] = Math.Max(GetProgress(missionType), value);
    }

    internal int GetProgress(MissionType missionType)
    {
        return progressDict.TryGetValue(missionType, out int progress) ? progress : 0;
    }
}
