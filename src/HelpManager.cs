/*
 * Fills a UI text with the air-hockey rules in the language chosen in Settings, with Russian,
 * Spanish and French versions and English for any other value. Each version is built by appending
 * sentence pieces in order, so the line breaks and trailing spaces inside the pieces decide the
 * layout. Every version describes scoring, winning by reaching a set score and the seven-second
 * limit for returning the puck from your own half.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour 
{
	public Text text;

	void Awake ()
	{		
		string info;

		// The choice is made once in Awake, so a language changed later shows only when this
		// component is created again.
		switch (Settings.language)
		{
		case LanguageManager.Language.Russian:
			info = "Аэрохоккей — это игра с участием двух игроков.\nПравила:";
			info += "\nЗа каждую забитую в ворота противника шайбу присуждается одно очко.";
			info += "Выигрывает тот, кто первым наберет определенное количество очков. ";
			info += "Гол засчитывается, когда шайба падает в ворота.\n";
			info += "Отбивать шайбу игрок может, когда она находится на его половине поля, ";
			info += "причем сделать это он должен в течение 7 секунд. ";
			info += "Если он не отобьет шайбу за это время, шайба достается противнику.";
			break;
		case LanguageManager.Language.Spanish:		
			info = "Hockey de aire es un juego con la participación de dos jugadores.\nLas reglas:";
			info += "\nPor cada tejo clavado en la puerta del enemigo recibirá Usted un punto.";
			info += "Ganan los jugadores que pueden ganar una cierta cantidad de puntos. ";
			info += "El gol está anotado después de que el tejo se mete en la puerta del enemigo.\n";
			info += "El jugador puede rechazar el tejo cuando el está en su parte del ";
			info += "campo y lo tiene que hacer durante de 7 segundos. ";
			info += "Si el jugador no rechazará el tejo durante este período, el tejo se pasará al enemigo.";	
			break;
		case LanguageManager.Language.French:
			info = "Air Hockey est un jeu impliquant deux joueurs.\nLes règles:";
			info += "\nUn point est obtenu pour chaque chaqun but marqué.";
			info += "Les joueurs gagnants peuvent gagner un certain nombre de points.";
			info += "Le but est marqué si la rondelle va dans la porte de l'ennemi.\n";
			info += "Le joueur peut refuser la rondelle quand elle est dans sa partie de terrain pendant 7 secondes. ";
			info += "Si le joueur ne rejette pas la rondelle pendant cette période, la rondelle se déplace l'ennemi.";
			break;
		default:
			info = "Airhockey is a two players game.\nRules:";
			info += "\nEach goal brings you one score. ";
			info += "The one who gains certain scores is a winner. ";
			info += "Goal is credited when puck is in the gates.\n";
			info += "Puck may be knocked off when it is on your playing field. ";
			info += "Moreover, a player should do so in 7 seconds otherwise he puck goes to adversary.";
			break;
		}		
		// The text field must be assigned before Awake runs, since it is written here.
		text.text = info;
	}
}
