/*
 * Runs a single-player championship: four-player round-robin groups, then knockout pairs. The
 * player's games are reported through WinGame or LoseGame, and every other match is decided at
 * random. All progress lives in static fields, chiefly the stages table, and saveCurrentSituation
 * mirrors it into PlayerPrefs so that loadTable can rebuild it in a later session. Each report
 * updates points, simulates the rest of the round, advances the bracket through nextStage when a
 * stage ends, and sets currentState for CheckWinOrLoseChampionship to act on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class Championship : MonoBehaviour
{
    /// <summary>
    /// Guards loadChampionship so that loadTable never adds stage keys that are already present,
    /// which Dictionary.Add would reject. clearAll resets it.
    /// </summary>
    public static bool initialized = false;
    public enum States
    {
        WinGame,
        LoseGame,
        WinChampionship,
        LoseChampionship
    }

    /// <summary>
    /// The explicit numbers carry stage order. A value above zero means a championship is running,
    /// and loadTable restores each listed stage numbered at or below the saved one.
    /// </summary>
    public enum Stages
    {
        NotStarted            = 0,
        Group                 = 1,
        OneEightFinal         = 2,
        Quaterfinal           = 3,
        Semifinal             = 4,
        Final                 = 5
    }
    
    public static Difficult currentDifficult;
    /// <summary>
    /// Each array lists a tier's stages in play order. The Name strings are also matched literally
    /// in WinChampionship, in ChampionshipMenu.UpdateText and in the Cups keys of PlayerPrefs.
    /// </summary>
    public static Difficult JUNIOR = new Difficult("Junior", 3, 8, new string[] { Stages.Group.ToString(), Stages.Semifinal.ToString(), Stages.Final.ToString() }, 5, 8);
    public static Difficult HIGH = new Difficult("High", 24, 16, new string[] { Stages.Group.ToString(), Stages.Quaterfinal.ToString(), Stages.Semifinal.ToString(), Stages.Final.ToString() }, 10, 50);
    public static Difficult ELITE = new Difficult("Elite", 72, 32, new string[] { Stages.Group.ToString(), Stages.OneEightFinal.ToString(), Stages.Quaterfinal.ToString(), Stages.Semifinal.ToString(), Stages.Final.ToString() }, 0, 150);

    public TextMesh stage_text;
    public List<GameObject> groups;
    public ScrollRectCS scroller;

    /// <summary>
    /// Also marks the end of the group stage, reached when currentOpponent equals it.
    /// getWinnerOfPair and FillGroupsUI hard-code indices 0 to 3.
    /// </summary>
    public static int GROUP_SIZE = 4;   
    /// <summary>
    /// Index of this round's opponent inside the player's group. The player sits at index 0, so
    /// rounds use 1 to 3.
    /// </summary>
    public static int currentOpponent = 1;
    public static Stages currentStage = Stages.NotStarted;
    /// <summary>
    /// Keyed by Stages name. Each value is a list of groups (four entries) or pairs (two entries),
    /// and each entry is a name with its points.
    /// </summary>
    public static Dictionary<string, List<List<KeyValuePair<string, int>>>> stages = new Dictionary<string, List<List<KeyValuePair<string, int>>>>();
    public static States currentState;
    private static System.Random rnd = new System.Random();
    
    void Start()
    {
        FillGroupsUI();
    }

    /// <summary>
    /// Writes every stored stage into group objects, one per group or pair. Missing objects are
    /// cloned from the one before (single-pair stage) or two before, shifted 50 units right, so the
    /// inspector list needs at least two.
    /// </summary>
    private void FillGroupsUI()
    {
        int count = 0;
        bool first = true;
        
        ArrayList keys = new ArrayList(stages.Keys);
        scroller.steps.Add(Stages.Group.ToString());
        foreach (string key in keys)
        {
            List<List<KeyValuePair<string, int>>> list;
            stages.TryGetValue(key, out list);
            for (int j = 0; j < list.Count; j++)
            {
                if(groups.Count <= count)
                {
                    if (list.Count == 1)
                    {
                        groups.Add(Instantiate(groups[count - 1], new Vector3(groups[count - 1].transform.localPosition.x + 50, 0, 0), Quaternion.identity) as GameObject);
                        scroller.groups.Add(groups[count]);
                        scroller.steps.Add(key);
                    }
                    else
                    {
                        groups.Add(Instantiate(groups[count - 2], new Vector3(groups[count - 2].transform.localPosition.x + 50, groups[count - 2].transform.localPosition.y, 0), Quaternion.identity) as GameObject);
                        // first flips on every clone, so only every other clone of a multi-pair
                        // stage becomes a scroller step.
                        if (first)
                        {
                            scroller.groups.Add(groups[count]);
                            scroller.steps.Add(key);
                        }
                    }
                    groups[count].name = "group_"+ (count+1);
                    groups[count].transform.SetParent(this.transform, false);
                    first = first ? false : true;
                }
                if(list[j].Count == GROUP_SIZE)
                {
                    // Entry i goes to child 3 - i. A group that nextStage has sorted ascending
                    // therefore shows its leader on child 0.
                    for (int i = 0, k = list[j].Count - 1; i < list[j].Count; i++, k--)
                    {
                        groups[count].transform.GetChild(k).GetComponentInChildren<TextMesh>().text = list[j][i].Key.ToUpper() + " " + list[j][i].Value;
                    }
                }
                else
                {
                    // Pairs fill only the two middle children, without points, and hide the outer
                    // two.
                    groups[count].transform.GetChild(1).GetComponentInChildren<TextMesh>().text = list[j][0].Key.ToUpper();
                    groups[count].transform.GetChild(2).GetComponentInChildren<TextMesh>().text = list[j][1].Key.ToUpper();
                    groups[count].transform.GetChild(0).gameObject.SetActive(false);
                    groups[count].transform.GetChild(3).gameObject.SetActive(false);
                }
               
                count++;
            }
        }
        scroller.UpdateDots();
    }

    /// <summary>
    /// Resumes a saved championship if one is under way and not yet in memory. A stored Stage that
    /// is not a Stages name makes Enum.Parse throw.
    /// </summary>
    public static void loadChampionship()
    {
        currentStage = (Stages)Enum.Parse(typeof(Stages), PlayerPrefs.GetString("Stage", Stages.NotStarted.ToString()));
        if ((int)currentStage > 0 && !initialized)
        {
            loadTable();
        }
    }
    
    /// <summary>
    /// The player, with zero points, opens group 0. The other seats are drawn at random, without
    /// repeats, from Constants.players, which must hold at least NumberOfPlayers - 1 names. With 8
    /// players this makes two groups of four from seven draws. The stages table must be empty, or
    /// adding Group throws.
    /// </summary>
    public static void initializeChampionship(Difficult difficult)
    {
        currentDifficult = difficult;
        ArrayList players = new ArrayList(Constants.players);
        List<List<KeyValuePair<string, int>>> list = new List<List<KeyValuePair<string, int>>>();
        List<KeyValuePair<string, int>> sublist = new List<KeyValuePair<string, int>>(GROUP_SIZE);

        sublist.Add(new KeyValuePair<string, int>(PlayerPrefs.GetString("nameOfPlayer"), 0));
        for (int i = 0; i < (currentDifficult.NumberOfPlayers / GROUP_SIZE); i++)
        {
            int j = 0;
            while (sublist.Count != GROUP_SIZE)
            {
                int random = rnd.Next(players.Count);
                sublist.Add(new KeyValuePair<string, int>((string)players[random], 0));
                players.RemoveAt(random);
                if (sublist.Count == GROUP_SIZE)
                {
                    list.Add(new List<KeyValuePair<string, int>>(sublist));
                    sublist.Clear();
                    break;
                }
                j++;
            }
        }
        stages.Add(Stages.Group.ToString(), list);
        currentStage = Stages.Group;
        saveCurrentSituation();
        initialized = true;
    }
    
    /// <summary>
    /// Keys take the form stage|index|field. The index runs across the whole stage, and number
    /// stores the group, so group 1, entry 2 of four-player groups is index 6 with number 1. The
    /// current stage must exist in stages.
    /// </summary>
    public static void saveCurrentSituation()
    {
        List<List<KeyValuePair<string, int>>> list;
        stages.TryGetValue(currentStage.ToString(), out list);
        PlayerPrefs.SetString("Stage", currentStage.ToString());
        PlayerPrefs.SetString("CurrentDifficult", currentDifficult.Name);
        for (int i = 0; i < list.Count; i++)
        {
            for(int j = 0; j < list[i].Count; j++)
            {
                PlayerPrefs.SetString(currentStage.ToString() + "|" + (j + list[i].Count * i) + "|name", list[i][j].Key);
                PlayerPrefs.SetInt(currentStage.ToString() + "|" + (j + list[i].Count * i) + "|number", i);
                PlayerPrefs.SetInt(currentStage.ToString() + "|" + (j + list[i].Count * i) + "|score", list[i][j].Value);
                if (currentStage == Stages.Group)
                {
                    PlayerPrefs.SetInt(currentStage.ToString() + "|currentOpponent", currentOpponent);
                }
            }
        }
    }

    /// <summary>
    /// Each stage has half the players of the stage before, so with 8 players it reads indices 0 to
    /// 7 for Group, 0 to 3 for Semifinal and 0 to 1 for Final. A new list opens whenever a higher
    /// number appears, which relies on indices being saved group by group.
    /// </summary>
    public static void loadTable()
    {
        currentStage = (Stages)Enum.Parse(typeof(Stages), PlayerPrefs.GetString("Stage", Stages.NotStarted.ToString()));
        currentDifficult = Difficult.compareString(PlayerPrefs.GetString("CurrentDifficult"));
        if (currentStage == Stages.Group)
        {
            currentOpponent = PlayerPrefs.GetInt(currentStage.ToString() + "|currentOpponent", currentOpponent);
        }
        int playersInCurrentStage = currentDifficult.NumberOfPlayers;
        foreach (string stage in currentDifficult.UsefulStages)
        {
            List<List<KeyValuePair<string, int>>> list = new List<List<KeyValuePair<string, int>>>(playersInCurrentStage);
            if ((int)Enum.Parse(typeof(Stages), stage) <= (int)currentStage)
            {
                for (int j = 0; j < playersInCurrentStage; j++)
                {
                    string name = PlayerPrefs.GetString(stage + "|" + j + "|name");
                    int number = PlayerPrefs.GetInt(stage + "|" + j + "|number");
                    int score = PlayerPrefs.GetInt(stage + "|" + j + "|score");
                    if (number + 1 > list.Count)
                    {
                        list.Add(new List<KeyValuePair<string, int>>());
                    }
                    list[number].Add(new KeyValuePair<string, int>(name, score));
                }
                stages.Add(stage, list);
                playersInCurrentStage /= 2;
            }
        }
        initialized = true;
    }
    
    /// <summary>
    /// Returns a random winner of the other match in the player's group. With currentOpponent 2
    /// that match is 1 against 3, so it returns 1 or 3. Values outside 1 to 3 give -1.
    /// </summary>
    private static int getWinnerOfPair()
    {
        int winner = rnd.Next(2);
        switch(currentOpponent)
        {
            case 1:
                return winner == 1 ? 2 : 3;
            case 2:
                return winner == 1 ? 1 : 3;
            case 3:
                return winner == 1 ? 1 : 2;
        }
        return -1;
    }
    
    /// <summary>
    /// The player's point goes to group 0 or to the player's pair, and the rest of the round is
    /// then simulated. The group stage advances after its third round and checks whether the player
    /// qualified. A knockout win advances the bracket, unless it is the final, which wins the
    /// championship.
    /// </summary>
    public static void WinGame()
    {
        List<List<KeyValuePair<string, int>>> list;
        stages.TryGetValue(currentStage.ToString(), out list);
        int numberOfGames = PlayerPrefs.GetInt("numberOfGames", 0);
        int numberOfWins = PlayerPrefs.GetInt("numberOfWins", 0);
        PlayerPrefs.SetInt("numberOfGames", numberOfGames+1);
        PlayerPrefs.SetInt("numberOfWins", numberOfWins+1);
        if(currentStage == Stages.Group)
        {
            int position = list[0].FindIndex(element => element.Key.Equals(PlayerPrefs.GetString("nameOfPlayer")));
            list[0][position] = new KeyValuePair<string, int>(list[0][position].Key, list[0][position].Value + 1);
            randomizeResults();
            // randomizeResults has just incremented currentOpponent, so equality means this was
            // the group's last round.
            if(currentOpponent == GROUP_SIZE)
            {
                nextStage();
                if(!CheckUsername())
                {
                    currentState = States.LoseChampionship;
                    return;
                }
            }
            else
            {
                saveCurrentSituation();
            }
        }
        else
        {
            foreach (List<KeyValuePair<string, int>> pair in list)
            {
                int position = pair.FindIndex(element => element.Key.Equals(PlayerPrefs.GetString("nameOfPlayer")));
                if (position != -1)
                {
                    pair[position] = new KeyValuePair<string, int>(pair[position].Key, pair[position].Value + 1);
                    if (currentStage != Stages.Final)
                    {
                        randomizeResults();
                        nextStage();
                    }
                    else
                    {
                        currentState = States.WinChampionship;
                        return;
                    }
                    break;
                }
            }
        }
        currentState = States.WinGame;              
    }

    /// <summary>
    /// Mirrors WinGame, but the opponent gets the point. In the group stage that is index
    /// currentOpponent of group 0. Any knockout loss ends the championship, yet before the final
    /// the bracket still advances so that the saved tables stay complete.
    /// </summary>
    public static void LoseGame()
    {
        List<List<KeyValuePair<string, int>>> list;
        stages.TryGetValue(currentStage.ToString(), out list);
        int numberOfGames = PlayerPrefs.GetInt("numberOfGames",0);
        PlayerPrefs.SetInt("numberOfGames",numberOfGames+1);
        if (currentStage == Stages.Group)
        {
            list[0][currentOpponent] = new KeyValuePair<string, int>(list[0][currentOpponent].Key, list[0][currentOpponent].Value + 1);
            randomizeResults();
            if (currentOpponent == GROUP_SIZE)
            {
                nextStage();
                if (!CheckUsername())
                {
                    currentState = States.LoseChampionship;
                    return;
                }
            }
            else
            {
                saveCurrentSituation();
            }
        }
        else
        {
            foreach (List<KeyValuePair<string, int>> pair in list)
            {
                int position = pair.FindIndex(element => element.Key.Equals(PlayerPrefs.GetString("nameOfPlayer")));
                if (position != -1)
                {
                    int opponent = (position + 1) % 2;
                    pair[opponent] = new KeyValuePair<string, int>(pair[opponent].Key, pair[opponent].Value + 1);
                    if (currentStage != Stages.Final)
                    {
                        randomizeResults();
                        nextStage();
                        currentState = States.LoseChampionship;
                        return;
                    }
                    else
                    {
                        currentState = States.LoseChampionship;
                        return;
                    }
                    break;
                }
            }
        }
        currentState = States.LoseGame;       
    }

    /// <summary>
    /// Adds a cup and coins equal to the tier's Reward, and calls UpdateTimer.SaveLastTime for the
    /// tier. When Junior or High reaches exactly RequiredWins cups, it also makes that call for the
    /// next tier. clearAll must come last, because it nulls currentDifficult.
    /// </summary>
    public static void WinChampionship()
    {
        int cups = PlayerPrefs.GetInt(currentDifficult.Name + "Cups")+1;
        PlayerPrefs.SetInt(currentDifficult.Name + "Cups", cups);
        UpdateTimer.SaveLastTime(currentDifficult);
        switch (currentDifficult.Name)
        {
            case "Junior":
                if (cups == JUNIOR.RequiredWins)
                {
                    UpdateTimer.SaveLastTime(HIGH);
                }
                Currency.Instance.AddCoins(JUNIOR.Reward);
                break;
            case "High":
                if (cups == HIGH.RequiredWins)
                {
                    UpdateTimer.SaveLastTime(ELITE);
                }
                Currency.Instance.AddCoins(HIGH.Reward);
                break;
            case "Elite":
                Currency.Instance.AddCoins(ELITE.Reward);
                break;
        }

        clearAll();
    }

    public static void LoseChampionship()
    {
        UpdateTimer.SaveLastTime(currentDifficult);
        clearAll();
    }

    /// <summary>
    /// Saved stage entries stay in PlayerPrefs but are never read, because Stage becomes
    /// NotStarted. The null currentDifficult makes ChampionshipMenu show every unlocked tier again.
    /// </summary>
    public static void clearAll()
    {
        stages.Clear();
        currentOpponent = 1;
        initialized = false;
        currentDifficult = null;
        currentStage = Stages.NotStarted;
        PlayerPrefs.SetString("Stage", Stages.NotStarted.ToString());
        PlayerPrefs.SetInt(Stages.Group.ToString() + "|currentOpponent", 1);
    }

    /// <summary>
    /// Takes groups or pairs two at a time, so their count must be even. Each is sorted ascending,
    /// so the leader is last and the runner-up second to last; ties keep the order List.Sort gives
    /// them, and that sort is not stable. Groups A and B produce A1 vs B2 and B1 vs A2, while two
    /// pairs produce one pair of their winners.
    /// </summary>
    public static void nextStage()
    {
        List<List<KeyValuePair<string, int>>> list;
        List<List<KeyValuePair<string, int>>> nextList = new List<List<KeyValuePair<string, int>>>();
        stages.TryGetValue(currentStage.ToString(), out list);
        for (int i = 0; i < list.Count; i += 2)
        {
            list[i].Sort((x, y) => x.Value.CompareTo(y.Value));
            list[i + 1].Sort((x, y) => x.Value.CompareTo(y.Value));
            if (currentStage == Stages.Group)
            {
                List<KeyValuePair<string, int>> pair = new List<KeyValuePair<string, int>>();
                pair.Add(new KeyValuePair<string, int>(list[i][list[i].Count - 1].Key, 0));
                pair.Add(new KeyValuePair<string, int>(list[i+1][list[i+1].Count-2].Key, 0));
                nextList.Add(pair);
                pair = new List<KeyValuePair<string, int>>();
                pair.Add(new KeyValuePair<string, int>(list[i+1][list[i+1].Count-1].Key, 0));
                pair.Add(new KeyValuePair<string, int>(list[i][list[i].Count-2].Key, 0));
                nextList.Add(pair);
            }
            else
            {
                List<KeyValuePair<string, int>> pair = new List<KeyValuePair<string, int>>();
                pair.Add(new KeyValuePair<string, int>(list[i][list[i].Count - 1].Key, 0));
                pair.Add(new KeyValuePair<string, int>(list[i + 1][list[i + 1].Count - 1].Key, 0));
                nextList.Add(pair);
            }

        }
        // Saving before the switch stores the finished stage in its sorted order.
        saveCurrentSituation();
        currentStage = currentDifficult.getNextStage(currentStage);
        stages.Add(currentStage.ToString(), nextList);
        saveCurrentSituation();
    }


    /// <summary>
    /// Round k pits index 0 against k and the other two against each other. Group 0 draws only its
    /// second match, other groups draw both, and currentOpponent then advances. Knockout pairs
    /// without the player get one random winner.
    /// </summary>
    public static void randomizeResults()
    {
        List<List<KeyValuePair<string, int>>> list;
        stages.TryGetValue(currentStage.ToString(), out list);
        if(currentStage == Stages.Group)
        {
            bool first = true;
            foreach (List<KeyValuePair<string, int>> pair in list)
            {
                if(first)
                {
                    int position = getWinnerOfPair();
                    pair[position] = new KeyValuePair<string, int>(pair[position].Key, pair[position].Value + 1);
                    first = false;
                }
                else
                {
                    int firstOpponent = rnd.Next(2);
                    int positionChanger = firstOpponent == 1 ? currentOpponent : 0;
                    pair[positionChanger] = new KeyValuePair<string, int>(pair[positionChanger].Key, pair[positionChanger].Value + 1);
                    positionChanger = getWinnerOfPair();
                    pair[positionChanger] = new KeyValuePair<string, int>(pair[positionChanger].Key, pair[positionChanger].Value + 1);
                }
            }
            currentOpponent++;
        }
        else
        {
            foreach (List<KeyValuePair<string, int>> pair in list)
            {
                int position = pair.FindIndex(element => element.Key.Equals(PlayerPrefs.GetString("nameOfPlayer")));
                if (position != -1)
                {
                    continue;
                }
                else
                {
                    int positionChanger = rnd.Next(2);
                    pair[positionChanger] = new KeyValuePair<string, int>(pair[positionChanger].Key, pair[positionChanger].Value + 1);               
                }
            }
        }
        
    }

    /// <summary>
    /// Returns the literal OPPONENT when the player is in no group or pair of the current stage.
    /// </summary>
    public static string getCurrentOpponentName()
    {
        List<List<KeyValuePair<string, int>>> list;
        stages.TryGetValue(currentStage.ToString(), out list);
        foreach (List<KeyValuePair<string, int>> pair in list)
        {
            int position = pair.FindIndex(element => element.Key.Equals(PlayerPrefs.GetString("nameOfPlayer")));
            if (position == -1)
            {
                continue;
            }

            if(currentStage == Stages.Group)
                return pair[currentOpponent].Key;
            return pair[(position+1)%2].Key;
        }
        return "OPPONENT";
    }
    
    protected static string ToString()
    {
        ArrayList keys = new ArrayList(stages.Keys);
        string str = "Current Stage: " + currentStage.ToString() + " currentOpp " + currentOpponent + "\n";
        foreach (string key in keys)
        {
            str += key + "\n";
            List<List<KeyValuePair<string, int>>> list;
            stages.TryGetValue(key, out list);
            foreach (List<KeyValuePair<string, int>> pair in list)
            {
                foreach(KeyValuePair<string,int> element in pair)
                {
                    str = str + "Name: " + element.Key + " Points: " + element.Value + "\n";
                }
                str += "\n";
            }
        }
        return str;
    }

     
    /// <summary>
    /// Called right after the group stage ends, so false means the player finished outside the top
    /// two.
    /// </summary>
    public static bool CheckUsername()
    {
        List<List<KeyValuePair<string, int>>> list;
        stages.TryGetValue(currentStage.ToString(), out list);
        foreach (List<KeyValuePair<string, int>> pair in list)
        {
            int position = pair.FindIndex(element => element.Key.Equals(PlayerPrefs.GetString("nameOfPlayer")));
            if (position != -1)
            {
                return true;
            }
        }
        return false;
    }

     /// <summary>
     /// Settles a finished championship and loads Championship. Any other state returns to
     /// ChampionshipHome.
     /// </summary>
     public static void CheckWinOrLoseChampionship()
     {
        switch(currentState.ToString())
        {
            case "WinChampionship":
                WinChampionship();
                Application.LoadLevel("Championship");
                break;          
            case "LoseChampionship":
                LoseChampionship();
                Application.LoadLevel("Championship");
                break;
            default:
                Application.LoadLevel("ChampionshipHome");
                break;
        }
     }
}
