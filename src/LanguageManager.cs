/*
 * Localises a text component by picking its string from the Texts table. The row comes from place
 * and the column from Settings.language. The string is written to a UI Text when ui is set, or to
 * a TextMesh otherwise. The text is set in Start, again on each OnEnable when changeOnEnable is
 * set, and whenever UpdateText is called after place changes. Texts and Ranks keep their strings
 * in two-dimensional arrays with one row per entry and one column per language, read by casting
 * enums to int.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LanguageManager : MonoBehaviour {

    /// <summary>
    /// The tables' columns hold their texts in this same order: English, Russian, Spanish, French.
    /// </summary>
    public enum Language
    {
		English , Russian,Spanish, French
    }

    private TextMesh mesh;
    private UnityEngine.UI.Text meshUI;
    public Places place;
    /// <summary>
    /// ui decides which component Start looks up: a UI Text when true, a TextMesh when false. The
    /// other field stays null.
    /// </summary>
    public bool ui;
    public bool changeOnEnable;

    /// <summary>
    /// Each member's numeric value is its row in Texts, so members must stay in the same order as
    /// the rows. Inserting one mid-list without a matching row shifts every later text. For
    /// example, Settings is 2 and so reads row 2.
    /// </summary>
    public enum Places {One_player,Two_players,Settings,Help,Difficult, Skin, Speed, Vibration, Easy, Medium, Hard, Slow, 
		Fast, Hockey,Football,Cosmos,On, Off, Resume, Exit, Pause, YouWin, BlueWin, YellowWin, Yes, Lost, Go, MaxScore, Start, 
        RateUs, NoThanks, You, No, AvailableNewVersion, DownloadNow, Ok, Later, CheckConnection, Error,
        LoadingText, NoConnectionText, NoVideosText, DoubleCoins, Bits, Pucks, Locations, Shop, FreeCoins, NoMoney,
		Goal, CompletedMatch, Winner, Green, Yellow, Championship,
        Play, YouLose, WinChampionship, LoseChampionship, Soon, Win, Lose, Profile, NumberOfWins, NumberOfMatches,
        WinRate, Statistics, Draw, Score, Training, Search, SearchPlayer, Tips, OneByOne, Cancel, Music, Sounds
    }

    private void Start()
    {
        if (ui)
        {
            meshUI = GetComponent<UnityEngine.UI.Text>();
        }
        else
        {
            mesh = GetComponent<TextMesh>();
        }
        ChangeText(Texts.GetText(place));
    }

    private void ChangeText(string newText)
    {
        // The catch covers unassigned components. On first activation Unity calls OnEnable before
        // Start, so with changeOnEnable set the first call finds mesh and meshUI still null and
        // only logs; Start then writes the text. It also catches an object that lacks the chosen
        // component.
        try
        {
            if (ui)
            {
                meshUI.text = newText;
            }
            else
            {
                mesh.text = newText;
            }
        }
        catch (NullReferenceException)
        {
            Debug.Log("NullReferenceException");
        }
    }

    private void OnEnable()
    {
        if (changeOnEnable)
        {
            ChangeText(Texts.GetText(place));
        }
    }

    /// <summary>
    /// Callers set place first and then call this to redraw without re-enabling the object, as
    /// ChampionshipPopup.OnShow does.
    /// </summary>
    public void UpdateText()
    {
        ChangeText(Texts.GetText(place));
    }

	public static class Texts
	{

		/// <summary>
		/// Row order must match Places and column order must match the four languages. The trailing
		/// comments name the Places member each row belongs to.
		/// </summary>
		private static string[,] value = new string[,]
        {
			{"1 PLAYER", "1 ИГРОК", "1 JUGADOR", "1 JOUEUR"}, //One_player
			{"2 PLAYERS", "2 ИГРОКА", "2 JUGADORES", "2 JOUEURS"}, //Two_players
			{"SETTINGS", "НАСТРОЙКИ", "OPCIONES", "AJUSTAGE"}, //"Settings"},
			{"HELP", "ПОМОЩЬ", "AYUDA", "AIDE"}, //"Help"},
			{"DIFFICULTY", "СЛОЖНОСТЬ", "DIFICULTAD", "DIFFICULTÉ"}, //"Difficult"},
			{"SKIN", "СКИН", "SKIN", "SKIN"}, //"Skin"},
			{"SPEED", "СКОРОСТЬ", "VELOCIDAD", "VITESSE"}, //"Speed"},
			{"VIBRATION", "ВИБРАЦИЯ", "VIBRACIÓN", "VIBRATION"}, //"Vibration"},
			{"EASY", "ЛЕГКО", "FÁCIL", "FACILE"}, //"Easy"},
			{"NORMAL", "СРЕДНЕ", "MEDIO", "NORMALEMENT"}, //"Medium"},
			{"HARD", "ТЯЖЕЛО", "DIFÍCIL", "DIFICILE"}, //"Hard"},
			{"SLOW", "МЕДЛЕННО", "LENTO", "LENTEMENT"}, //"Slow"},
			{"FAST", "БЫСТРО", "RÁPIDO", "VITE"}, //"Fast"},
			{"HOCKEY", "ХОККЕЙ", "HOCKEY", "HOCKEY"}, //"Hockey"},
			{"FOOTBALL", "ФУТБОЛ", "FÚTBOL", "FOOTBALL"}, // "Football"},
			{"SPACE", "КОСМОС", "COSMOS", "COSMOS"}, //"Cosmos"},
			{"ON", "ВКЛ", "ON", "ON"}, //"On"
			{"OFF", "ВЫКЛ", "OFF", "OFF"}, //"Off"}
			{"CONTINUE", "ПРОДОЛЖИТЬ", "CONTINUAR", "CONTINUER"}, //"Resume"},
			{"EXIT???", "ВЫЙТИ???", "SALIR???", "SORTIE???"}, //"Exit"},
			{"PAUSE", "ПАУЗА", "PAUSA", "PAUSE"}, //"Pause"},
			{"YOU WON!", "ВЫ ПОБЕДИЛИ!", "¡HA GANADO USTED!", "VOUS ÊTES TRIOMPHÉ"}, //"YouWin"},
			{"GREEN WON", "ЗЕЛЕНЫЙ ПОБЕДИЛ", "EL VERDE HA GANADO", "GREEN EST TRIOMPHÉ"}, //"BlueWin"}, // if player game 1-st place
			{"YELLOW WON", "ЖЕЛТЫЙ ПОБЕДИЛ", "EL AMARILLO HA GANADO", "JAUNE EST TRIOMPHÉ"}, //"YellowWin"}, // if player game 2-st place
			{"YES", "ДА", "SI", "OUI"}, //"Yes"},
			{"YOU LOST", "ВЫ ПРОИГРАЛИ", "HA PERDIDO USTED", "PERDU"}, //"Lost"},
			{"GO!", "НАЧАЛИ!", "¡COMIENCEN!", "AU DÉBUT"}, //"Go"},
			{"MAX SCORE", "MАX СЧЕТ", "PUNTUACIONES", "MAXIMUM"}, //"MaxScore"},
			{"START", "СТАРТ", "COMIENZO", "DEPART"}, //"Start"},
            {"RATE US!", "ОЦЕНИТЕ НАС!", "CALIFIQUENOS!", "QUALIFIEZ NOUS!"}, //"RateUs"},
            {"NO, THANKS", "НЕТ, СПАСИБО", "NO, GRACIAS", "NON, MERCI"}, //"NoThanks"},
            {"YOU", "ВЫ", "USTED", "VOUS"}, //"You"},
            {"NO", "НЕТ", "NO", "NON"}, //"No"},
            {"NEW VERSION IS AVAILABLE!", "ДОСТУПНА ПОЛНАЯ ВЕРСИЯ!", "NEW VERSION IS AVAILABLE!", "NEW VERSION IS AVAILABLE!"}, // "AvailableNewVersion"},
            {"DOWNLOAD IT NOW!", "СКАЧАЙ ПРЯМО СЕЙЧАС!", "DOWNLOAD IT NOW!", "DOWNLOAD IT NOW!"}, //"DownloadNow"},
            {"OK", "ОК", "OK", "OK"}, //"Ok"},
            {"LATER", "ПОЗЖЕ", "LATER", "LATER"}, //"Later"},
            {"PLEASE, СHECK THE INTERNET CONNECTION", "ПОЖАЛУЙСТА, ПРОВЕРЬТЕ ИНТЕРНЕТ ПОДКЛЮЧЕНИЕ", "POR FAVOR, COMPRUEBE LA CONEXIÓN A INTERNET", "S'IL VOUS PLAÎT, VÉRIFIER LA CONNEXION INTERNET"}, //"CheckConnection"},
            {"ERROR!", "ОШИБКА!", "ERROR!", "ERREUR!"}, //"Error"},
            {"Loading", "Загрузка", "Carga", "Chargement"}, //"LoadingText"},
            {"There is no internet connection", "Нет интернет подключения", "Sin conexión a Internet", "Pas de connexion Internet"}, //"NoConnectionText"},
            {"There are no available videos now", "Сейчас нет доступных видео", "De momento no hay ningún video", "Actuellement, il n'y a pas de vidéos disponibles"}, //"NoVideosText"},
			{"Watch the video to double coins", "Посмотрите видео, чтобы удвоить монеты", "Ver el vídeo a la doble moneda", "Regardez la vidéo pour doubler la pièce"}, //"DoubleCoins"},
			{"Mallets","Биты", "Bits", "Bits"}, //"Bits"},
			{"Puck","Шайбы", "Disco", "Puck"}, //"Pucks"},
			{"Locations","Локации", "Ubicaciones", "Endroits"}, //"Locations"},
			{"SHOP", "МАГАЗИН", "TIENDA", "MAGASIN"}, //"Shop"},
			{"Free coins", "Бесплатные монеты", "Monedas gratis", "Monnaies libres"}, //"FreeCoins"},
            { "Not enough money", "У вас недостаточно денег", "Not enough money", "Not enough money" }, // "NoMoney" },
            { "GOAL!", "ГОЛ!", "GOL!", "GOL!" }, //"Goal"
			{ "MATCH IS COMPLETED", "МАТЧ ЗАВЕРШЕН", "PARTIDO HA TERMINADO", "MATCH EST TERMINÉ" }, // "CompletedMatch" }
            { "WINNER", "ПОБЕДИТЕЛЬ", "GANADOR", "GAGNANT" }, // "Winner" }
		    { "GREEN", "ЗЕЛЕНЫЙ", "VERDE", "GREEN" }, // "Green" },
			{ "YELLOW", "ЖЕЛТЫЙ", "AMARILLO", "JAUNE" }, // "Yellow" }
            { "CHAMPIONSHIP", "ЧЕМПИОНАТ", "CAMPEONATO", "CHAMPIONNAT" }, // "Championship"
            { "PLAY", "PLAY", "PLAY", "PLAY" }, // "Play"
			{ "YOU LOSE!", "ВЫ ПРОИГРАЛИ!", "YOU LOSE!", "YOU LOSE!" }, //YouLose
			{ "WIN CHAMPIONSHIP!", "ПОБЕДА В ЧЕМПИОНАТЕ!", "WIN CHAMPIONSHIP!", "WIN CHAMPIONSHIP!" }, //WinChampionship
			{ "LOSE CHAMPIONSHIP!", "ПОРАЖЕНИЕ В ЧЕМПИОНАТЕ!", "LOSE CHAMPIONSHIP!", "LOSE CHAMPIONSHIP!" }, //LoseChampionship
			{ "SOON", "СКОРО", "SOON", "SOON" }, //"Soon"
            {"WIN!", "ПОБЕДА" ,"VICTORIA", "VICTOIRE"}, //Win
            {"LOSE!", "ПОРАЖЕНИЕ!", "DERROTA!", "DÉFAITE"}, //Lose
            {"PROFILE", "ПРОФИЛЬ", "PROFILE", "PROFILE"}, //"Profile"
			{"NUMBER OF WINS", "КОЛИЧЕСТВО ПОБЕД", "NÚMERO DE VICTORIAS", "NOMBRE DE VICTOIRES"}, //NumberOfWins
			{"NUMBER OF MATCHES", "КОЛИЧЕСТВО МАТЧЕЙ", "NÚMERO DE PARTIDOS", "NOMBRE DE MATCHES"}, //NumberOfMatches
			{"PERCENTAGE OF WINS", "ПРОЦЕНТ ПОБЕД", "PORCENTAJE DE VICTORIAS", "POURCENTAGE DE VICTOIRES"}, //WinRate
			{"STATISTICS", "СТАТИСТИКА", "ESTADÍSTICA", "STATISTIQUE"}, //Statistics
			{"DRAW GAME", "НИЧЬЯ", "DIBUJAR", "PARTIE NULLE"}, //Draw,
            {"SCORE", "СЧЁТ", "PUNTUACIÓN", "DÉCOMPTE"}, //Score
			{"TRAINING", "ТРЕНИРОВКА", "FORMACIÓN", "ENTRAÎNEMENT"}, //"Training"
			{"SEARCH", "ПОИСК", "SEARCH", "SEARCH"}, //"Search"
			{"SEARCHING FOR A RIVAL", "ПОИСК СОПЕРНИКА", "BUSCAR RIVAL", "RECHERCHE DE RIVAL"}, //"Searching for a rival"
			{"TIPS", "СОВЕТЫ", "CONSEJOS", "CONSEILS"}, //"Tips"
			{"ONE ON ONE", "1 НА 1", "MANO A MANO", "SEUL À SEUL"}, //"One by one"
			{"CANCEL", "ОТМЕНА", "ANULACIÓN", "ANNULATION"}, //"Cancel"
            {"MUSIC", "МУЗЫКА", "MUSIC", "MUSIC"}, //"Music"
			{"SOUNDS", "ЗВУКИ", "SOUNDS", "SOUNDS"}, //"Sounds"
        };

        public static string GetText(Places what)
        {
            // Example: Places.Settings is 2, so with Settings.language casting to 1 this returns
            // value[2, 1], "НАСТРОЙКИ". An index outside the table on either axis throws
            // IndexOutOfRangeException.
            return value[(int)what, (int)Settings.language];
        }

		public static void SetText(Places what,Places lang, string text)
		{
			// Overwrites one cell, taking the row from what and the column from lang cast to int.
			// The change is not stored anywhere and lasts only while the static table is in
			// memory.
			value[(int)what, (int)lang] = text;
		}
	}

	public static class Ranks
	{

		/// <summary>
		/// Rank titles in rank order, one row per rank, with the same four language columns. Rows
		/// are addressed by a plain int rather than an enum.
		/// </summary>
		private static string[,] value = new string[,]
        {
	        {"BEGINNER", "НОВИЧОК", "BEGINNER", "BEGINNER"},
			{"EXPERIENCED PLAYER", "ОПЫТНЫЙ ИГРОК", "EXPERIENCED PLAYER", "EXPERIENCED PLAYER"},
			{"COMPULSIVE PLAYER", "ЗАЯДЛЫЙ ИГРОК", "COMPULSIVE PLAYER", "COMPULSIVE PLAYER"},
			{"EXCELLENT PLAYER", "СИЛЬНЕЙШИЙ ИГРОК", "EXCELLENT PLAYER", "EXCELLENT PLAYER"},
			{"MASTER", "МАСТЕР", "MASTER", "MASTER"},
			{"EXPERIENCED MASTER", "ОПЫТНЫЙ МАСТЕР", "EXPERIENCED MASTER", "EXPERIENCED MASTER"},
			{"THE STRONGEST MASTER", "СИЛЬНЕЙШИЙ ИЗ МАСТЕРОВ", "THE STRONGEST MASTER", "THE STRONGEST MASTER"},
			{"GRAND-MASTER", "ГРАНД-МАСТЕР", "GRAND-MASTER", "GRAND-MASTER"},
			{"CHAMPION", "ЧЕМПИОН", "CHAMPION", "CHAMPION"},
			{"EXPERIENCED CHAMPION", "ОПЫТНЫЙ ЧЕМПИОН", "EXPERIENCED CHAMPION", "EXPERIENCED CHAMPION"},
			{"ABSOLUTE CHAMPION", "АБСОЛЮТНЫЙ ЧЕМПИОН", "ABSOLUTE CHAMPION", "ABSOLUTE CHAMPION"},
			{"SENSEI", "СЭНСЕЙ", "SENSEI", "SENSEI"},
			{"GURU", "ГУРУ", "GURU", "GURU"},
			{"IMPERATOR", "ИМПЕРАТОР", "IMPERATOR", "IMPERATOR"},
		};

        public static string GetText(int what)
        {
			// what must be 0 to 13, matching the fourteen rows: 0 gives "BEGINNER" and 13 gives
			// "IMPERATOR". Any other value throws IndexOutOfRangeException.
			return value[what, (int)Settings.language];
        }

		public static void SetText(Places what, Places lang, string text)
		{
			// Row and column are the int values of the two Places arguments, the same as in
			// Texts.SetText.
			value[(int)what, (int)lang] = text;
		}
	}

}
