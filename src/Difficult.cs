using System;

/// <summary>
/// One championship level: its players, stages from Group to Final, the cups of it that open the
/// next level, the reward for winning it and the hours to wait between runs.
/// </summary>
public class Difficult
{
    public string Name { get; private set; }
    public int HoursToWait { get; private set; }
    public int NumberOfPlayers { get; private set; }
    public string[] UsefulStages { get; private set; }
    public int RequiredWins { get; private set; }
    public int Reward { get; private set; }

    public Difficult(string name, int hoursToWait, int numberOfPlayers, string[] usefulStages, int requiredWins, int reward)
    {
        Name = name;
        HoursToWait = hoursToWait;
        NumberOfPlayers = numberOfPlayers;
        UsefulStages = usefulStages;
        RequiredWins = requiredWins;
        Reward = reward;
    }

    /// <summary>
    /// The stage after stage in UsefulStages.
    /// </summary>
    public Championship.Stages getNextStage(Championship.Stages stage)
    {
        int index = Array.IndexOf(UsefulStages, stage.ToString());
        return (Championship.Stages)Enum.Parse(typeof(Championship.Stages), UsefulStages[index + 1]);
    }

    /// <summary>
    /// The level with this name, or null.
    /// </summary>
    public static Difficult compareString(string name)
    {
        foreach (Difficult difficult in new Difficult[] { Championship.JUNIOR, Championship.HIGH, Championship.ELITE })
        {
            if (difficult.Name == name)
                return difficult;
        }
        return null;
    }

    public override string ToString()
    {
        return Name;
    }
}
