/*
 * Plays one character's comic-story scene, either the intro before the tournament or the ending
 * after it, as chosen by the IntroOutro value kept in PlayerPrefs, and then loads the next scene.
 * Start reads the player index, language, player name and sound setting through boxMenu, sets up
 * the background material and music for that player, fills up to four captions and starts the
 * first camera move. In the intro, each finished camera move reaches end_anim through Animate's
 * Finished event, and next_move chains anim1 to anim4, swapping the caption each time, until anim4
 * starts loading. In the ending, timed coroutines pan the camera once, show the second caption and
 * then load. A tap after the first second, the last intro move and the ending timer all go through
 * startLoading, whose loadingBool flag keeps repeat calls from starting the load again.
 */
using UnityEngine;
using System.Collections;


//Este script esta destinado para menejar el comic story del juego.
public class comicStory : MonoBehaviour {
	
	/// <summary>
	/// Index of the chosen character, set in Start from boxMenu.playerNum(); it picks the story
	/// branch and indexes MatIntro and MatEnd, so it must be 0 to 7 for those eight-entry arrays.
	/// </summary>
	public int player;
	/// <summary>
	/// Copied from boxMenu in Start and joined into the captions.
	/// </summary>
	public string PlayerName;
	/// <summary>
	/// Quad whose position, scale and material show_bkg sets from the player index and end_game.
	/// </summary>
	public GameObject bkg;
	public GameObject camera;
	/// <summary>
	/// Caption display; Start puts tekst1 on it, and later steps swap in tekst2 to tekst4.
	/// </summary>
	public GUIText tekst;
	/// <summary>
	/// The intro fills all four caption fields; the ending fills only tekst1 and tekst2.
	/// </summary>
	private  string tekst1;
	private  string tekst2;
	private  string tekst3;
	private  string tekst4;
	/// <summary>
	/// Intro resource names indexed by player; show_bkg uses them under comic_story/Materials/ and
	/// muzaa under sounds/ComicStory/, so a material and a clip must exist with each name.
	/// </summary>
	private string[] MatIntro={"1mex_intro","2jap_intro","3german_intro","4eng_intro","5usaw_intro","6usab_intro","7bra_intro","8russ_intro"};
	/// <summary>
	/// Ending names, indexed the same way as MatIntro and used by the same two loaders.
	/// </summary>
	private string[] MatEnd={"1mex_end","2jap_end","3ger_end","4eng_end","5usaw_end","6usab_end","7bra_end","8russ_end"};
	/// <summary>
	/// Shared target for camera moves; Start or wait_end sets it whole, and next_move changes only
	/// x and y, so z stays 0 through the intro chain.
	/// </summary>
	private Vector3 poz_camera=new Vector3 (21f,49f,0);
	/// <summary>
	/// Camera start position, overwritten in show_bkg for the intro or the ending.
	/// </summary>
	private Vector3 poz_cam_start=new Vector3 (0,51f,-10f);	
	/// <summary>
	/// True when the scene is showing the ending; it decides the background, music, camera path and
	/// which scene loading opens.
	/// </summary>
	private bool end_game;
	/// <summary>
	/// Stores which story to show next under the PlayerPrefs key IntroOutro; Start treats 0 as the
	/// intro and 1 as the ending. It is static, so it can be called without an instance of this
	/// class.
	/// </summary>
	public static void IntroOutro(int numer)
	{
		PlayerPrefs.SetInt("IntroOutro",numer);
	}
	/// <summary>
	/// Reads the same key back; PlayerPrefs.GetInt returns 0 for a missing key, so with nothing
	/// stored the intro plays.
	/// </summary>
	public static int IntroOutro()
	{
		return PlayerPrefs.GetInt("IntroOutro");
	}
	/// <summary>
	/// Either eng or esp, from boxMenu.Language(); with any other value it stays null, no caption
	/// branch matches and the captions stay unset.
	/// </summary>
	private string language;
	//Music
	public AudioSource muza;
	//how to
	public Animation2D howTo;
	//loadings
	public Animation2D loading_txt;
	/// <summary>
	/// Set by startLoading on its first call so later calls do nothing.
	/// </summary>
	private bool loadingBool;
	public GameObject white;
	public GameObject loading_o;
	/// <summary>
	/// Local position that Start gives loading_o.
	/// </summary>
	private Vector3 loadingOff=new Vector3 (50f,100,100);
	private Vector3 loadingOn=new Vector3 (-24,-16,0);
	/// <summary>
	/// Stays false for the first second after Start, through the wait coroutine, so Update ignores
	/// touches until then.
	/// </summary>
	private bool ready;
	/// <summary>
	/// Single entry into scene loading, reached from a tap in Update, from the anim4 finish in
	/// end_anim and from the ending timer in pokaz_test_end. It hides the caption, shows the how-to
	/// panel on a random frame and the loading label, and then starts the loading coroutine.
	/// </summary>
	void startLoading()
	{
			// Several triggers can fire close together, for example a tap while anim4 finishes,
			// and this guard lets only the first one start the load.
			if(!loadingBool)
			{
				loadingBool=true;
				tekst.gameObject.SetActiveRecursively(false);
				howTo.gameObject.SetActiveRecursively(true);
				// Random.Range with int arguments excludes the upper bound, so the frame is 0 to
				// 5.
				howTo.SetFrame(Random.Range(0,6));
				loading_txt.gameObject.SetActiveRecursively(true);		
				StartCoroutine("loading");
			}
	}
	/// <summary>
	/// Waits briefly and then loads the menu after the ending or the fight scene after the intro.
	/// </summary>
	IEnumerator loading(){
		// The 0.1 second wait lets at least one frame pass with the how-to and loading visuals
		// active before the level changes.
		yield return new WaitForSeconds(0.1f);
		if(end_game)
		{
		// After the ending the game goes back to box_menu.
		Application.LoadLevel("box_menu");
		}
		else if(!end_game)
		{
		// After the intro the game goes on to box_test.
		Application.LoadLevel ("box_test");
		}		
	}
	/// <summary>
	/// Reads settings, sets up the background, music and captions, and starts the first camera
	/// step. The order matters: end_game and player must be set before show_bkg, which reads both,
	/// and muzaa reads both after its 0.2 second delay.
	/// </summary>
	void Start () 
	{
		// Starts the one-second timer that sets ready and enables taps in Update.
		StartCoroutine("wait");
		loadingBool=false;
		// A sound setting of 1 mutes the music and 0 plays it at full volume; any other value
		// leaves the AudioSource volume as it is.
		if(boxMenu.SoundsPrefs("2")==1)
			{
				muza.volume=0;
			}
			if(boxMenu.SoundsPrefs("2")==0)
			{
				muza.volume=1;
			}
		
		
		// Keeps the loading object at the loadingOff position while the story plays.
		loading_o.transform.localPosition=loadingOff;
		if(boxMenu.Language()==0)
		{
			language="eng";
		}
		else if(boxMenu.Language()==1)
		{
			language="esp";
		}
			// 0 means intro and 1 means ending; any other stored value leaves end_game at its
			// default of false, so the intro plays.
			if(IntroOutro()==0)
			{
				end_game=false;
			}
			else if(IntroOutro()==1)
			{
				end_game=true;
			}
		PlayerName=boxMenu.PlayerName();
		player = boxMenu.playerNum();
		// Loads the material and places bkg and the camera; player indexes the arrays here, so a
		// value outside 0 to 7 throws before any caption is set.
		show_bkg (player);
		StartCoroutine (muzaa());
		// Subscribes end_anim to Animate's Finished event, which carries the id string that
		// end_anim matches against anim1 to anim4 and white_alpha.
		Animate.Instance.Finished += new AnimateEventHandler(end_anim);
		// Each player index from 0 to 7 has its own block that picks texts by end_game and then by
		// language; an index with no block leaves every caption unset.
		if(player==0)
		{
			if(!end_game)
			{
				if(language=="eng")
				{
					// Lines are broken by hand with the newline char joined into the string,
					// because the caption does not wrap, and PlayerName is spliced in where the
					// story names the character.
					tekst1="He is  "+PlayerName+", and he lives in Mexico city. "+PlayerName+" is"+'\n'+"responsible for taking care of his mother and his brothers."+'\n'+"That is why he must work hard all day.";
					tekst2=PlayerName+" loves cars, dreams about having a sport automobile, "+'\n'+"and to be able to give to his family everything they need.";
					tekst3="Today the opportunity to demonstrate everything that is worthy and "+'\n'+"can be given. They are announcing the inscriptions "+'\n'+"for FISTS FOR FIGHTHING. now !";
					tekst4=PlayerName+" doesn`t doubt in entering, and eventually everyone will"+'\n'+"know that he is able";
				}
				else if(language=="esp")
				{
					tekst1="El es "+PlayerName+" , y vive en la cuidad de Mexico. "+PlayerName+'\n'+" es responsable de su madre y sus hermanos, es por"+'\n'+" eso que tiene que trabajar duro todos los dias.";
					tekst2=PlayerName+" ama los autos, sueña con tener un automovil deportivo y poder "+'\n'+"darle a su familia todo lo que necesita.";
					tekst3="Hoy la oportunidad de demostrar todo lo que vale y puede dar a llegado, "+'\n'+"estan anunciando las inscripciones para Fists For Fighting. ";
					tekst4=PlayerName+" no duda en entrar, y  por fin todos sabrán de que esta hecho";
				}
			}
			else if(end_game)
			{
				// Ending branches set only tekst1 and tekst2, which matches the ending path: Start
				// shows tekst1 and pokaz_test_end later shows tekst2.
				if(language=="eng")
				{
					tekst1="Finally he has obtained it. After all these difficult fights,"+'\n'+
						" he has defeated all his rivals, and he has been cowned the"+'\n'+
							" absolute champion of this match.";
					
					tekst2="After winning tournament, with his prize that he received,"+'\n'+
						" "+PlayerName+" can buy that automobile that he wants, and to give"+'\n'+"him a better life to care for his mother and brothers.";
				}
				else if(language=="esp")
				{						
					tekst1="Finalmente lo ha conseguido, despues de todas estas dificiles peleas,"+'\n'+
						" ha derrotado a todos sus rivales y se ha coronado como"+'\n'+
							" campeon absoluto de este torneo.";
					
					tekst2="Después de ganar el toreno y con el premio que recibio, "+PlayerName+'\n'+
						" logro comprar ese automovil que tanto queria, y darle un"+'\n'+
							" mejor vida a su madre y hermanos. Puño a puño logro su meta.";
				}
			}
		}
		// Same layout as player 0: four captions for the intro and two for the ending, in each of
		// the two languages.
		if(player==1)
		{
			if(!end_game)
			{
				if(language=="eng")
				{
					tekst1="He is "+PlayerName+", and he lives in Tokyo, Japan.  He belongs to a full"+'\n'+
						" clan of traditions. Since he is an only child, "+'\n'+"his father has put all his hopes in him,"+'\n'+
							" so that he continues with the family business.";
					
					tekst2="Nevertheless, the dream of "+PlayerName+", is to be a boxer. But his father"+'\n'+
						" is against this. He does not let him train "+'\n'+"so that he thinks that it is better to learn to handle "+'\n'+
							"the business so that he can make money.";
					
					tekst3="While he watches the TV, he finds out about the match for the boxing "+'\n'+"tournament. Thinking that it is a great opportunity"+'\n'+"to demonstrate to his father what he can obtain in boxing.";
					
					tekst4=PlayerName+", trains hard to compete in the tournament, and to gain the "+'\n'+"prize and in addition, the approval to his father.";
				}
				else if(language=="esp")
				{
					tekst1="El es "+PlayerName+", y vive en Tokio Japon.Pertenece a un clan "+'\n'+
						"lleno de tradiciones. Puesto que es hijo unico, su padre"+'\n'+
							" tiene puestas todas sus espectativas en el para que continue "+'\n'+"con el negocio familiar.";
					
					tekst2="Sin embargo, el sueño de  "+PlayerName+", es ser boxeador. Pero su"+'\n'+
						" padre se opone. No lo deja entrenar por que cree que es mejor"+'\n'+
							" que aprenda a manejar el negocio para que pueda ganar dinero.";
					
					tekst3="Mientras ve la TV, se entera de el torneo de box Fists For Fighting. "+'\n'+"Cree que es una gran opurtunidad de demostrarle a su padre "+'\n'+
						"lo que puede lograr en el boxeo.";
					
					tekst4=PlayerName+" entrena duro para competir en el toreno, y ganar el premio"+'\n'+
						" y ademas la aprobacion de su padre.";
				}				
			}
			else if(end_game)
			{
				if(language=="eng")
				{
					tekst1=PlayerName+" profits to gain the tournament, in spite of facing fighters"+'\n'+
						" of greater size and weight than him. "+'\n'+
							"During all these fights he demonstrate force and valor. ";
					
					tekst2="He demonstrates to his father that he can be a great boxer, with which to"+'\n'+
						" gain his respect and his affection. "+'\n'+
							"Now his father is proud of him, and he supports"+'\n'+"him so that he continues boxing.";
				}
				else if(language=="esp")
				{				
					tekst1=PlayerName+" logro ganar el toreno, apesar de enfrentarse a peleadores "+'\n'+
						"de mayor tamaño y peso que el. Durante todas estas "+'\n'+
							"peleas demostro fuerza y valentia.";
					
					tekst2="Le demostro a su padre que puede ser un gran boxeador, con lo que se gano "+'\n'+
						"su respeto y su cariño. Ahora su padre se muestra orgulloso de el,"+'\n'+
							" y le da su apoyo para que continue boxeando.";
				}
			}
		}
		// From here on every player block follows the same pattern, so adding a language means
		// adding an else-if branch in all eight blocks.
		if(player==2)
		{
			if(!end_game)
			{
				if(language=="eng")
				{
					tekst1=PlayerName+" is of German origin, and lives in Berlin. He is a solitary man,"+'\n'+
						" of strong character, and temperament.";
					
					tekst2=PlayerName+", he likes to participate in street fights, so that he can"+'\n'+
						" demonstrate all his force and in addition to gain "+'\n'+"respect, and  on occasions to win money. ";
					
					tekst3="While he rested in his house, he heard about the match Fists for Fighting,"+'\n'+
						" and he didn´t doubt about participating, "+'\n'+"to demonstrate to them all who he is, the strong one and "+'\n'+
							"in addition to able to gain worldwide fame like a frightening fighter.";
					
					tekst4="This will be moment for letting leave all that fury that he has inside,"+'\n'+"and taking it to crown himself the best fighter of the match.";
				}
				else if(language=="esp")
				{					
					tekst1=PlayerName+" es de origen Aleman, vive en la cuidad de Berlin. "+'\n'+
						"Es un hombre solitario, de caracter fuerte, y temperamental.";
					
					tekst2="A "+PlayerName+", le gusta participar en peleas callejeras, por que asi, "+'\n'+
						"puede demostrar toda su fuerza y ademas ganar respeto,"+'\n'+
							" y en ocaciones hasta dinero.";
					
					tekst3="Mientras descansaba en su casa, se entero de el torneo Fists For Figthing,"+'\n'+
						" y no dudo en participar, para demostrarles a todos que "+'\n'+"el es el mas fuerte y ademas poder ganar fama mundial "+'\n'+
							"como un peleador temible.";
					
					tekst4="Sera momento de dejar salir toda esa furia que lleva dentro, que lo lleve"+'\n'+
						" a coronarse como el mejor peleador del torneo .";
				}				
			}
			else if(end_game)
			{
				if(language=="eng")
				{					
					tekst1="So and he had proposed "+PlayerName+", he has defeated all his rivals,"+'\n'+"unloading in each blow all his fury against each"+'\n'+"one of his opponents, and causing them serious injuries.";
					
					tekst2="After winning the match, "+PlayerName+" decides to travel around the world,"+'\n'+"attending each match that could be challenging"+'\n'+"with famous and dangerous boxers of each country.";
				}
				else if(language=="esp")
				{				
					tekst1="Tal y como se lo habia propuesto "+PlayerName+", ha derrotado a todos sus"+'\n'+
						" rivales, descargo en cada golpe toda su furia contra"+'\n'+
							" cada uno de sus oponentes, causandoles serias lesiones.";
					
					tekst2="Después de ganar el torneo, "+PlayerName+" decidio viajar por el mundo,"+'\n'+
						" asistiendo a cada torneo que podia, retando a los boxeadores"+'\n'+
							" mas famosos y peligrosos de cada pais.";
				}
			}
		}
		if(player==3)
		{
			if(!end_game)
			{
				if(language=="eng")
				{					
					tekst1=PlayerName+" is a wealthy and famous man in London. In spite of this,"+'\n'+
						PlayerName+" does not feel satisfied with his life,"+'\n'+
							" he feels alone and empty, so much that he feels all "+'\n'+"he has got in life is also empty.";
					
					tekst2="Trying to look for a solution to this emptiness that he feels, he looks"+'\n'+
						" for a challenge in his life that will make him wake up again,"+'\n'+
							" that forces him to make an effort and to give everything "+'\n'+"he has obtained for get his goal.";
					
					tekst3="He finds his answer on the TV, Fists for Fighting, a match in which be "+'\n'+
						"can find the challenge that he is looking for,"+'\n'+
							" to put his life in order again.";
					
					tekst4=PlayerName+" decides to enter the tournament, so he begins his training "+'\n'+
						"with only one objective in mind : To gain the title.";
				}
				else if(language=="esp")
				{				
					tekst1=PlayerName+" es un hombre adinerado y famoso en la ciudad de Londres."+'\n'+
						" A pesar de esto, "+PlayerName+" no se siente satisfecho "+'\n'+"con su vida, se siente solo y vacio, por que siente que lo"+'\n'+
							" ha logrado todo en su vida.";
					
					tekst2="Tratando de buscar una solución a este vacío que siente, busca un reto"+'\n'+
						" en su vida que lo haga despertar otra vez, que le obligue a "+'\n'+"esforzarse y dar todo de si para lograr su meta.";
					
					tekst3="La respuesta la encuentra en la TV, Fists for Figthing , un torneo en "+'\n'+
						"el que puede encontrar el reto que busca, para reestrenar su vida.";
					
					tekst4=PlayerName+" decide entrar al torneo, así que comienza sus entrenamientos"+'\n'+
						" con un único objetivo en mente: Ganar el torneo.";
				}			
			}
			else if(end_game)
			{
				if(language=="eng")
				{					
					tekst1="A goal he truly wanted, he won the championship, has demonstrated hi"+'\n'+
						"is the best in each o his fights and to once"+'\n'+
							"again feel the satisfaction of obtaining his objective.";
					
					tekst2="Later after receiving his prize, he decides to create a foundation to"+'\n'+
						"help people, since economically he wanted for nothing."+'\n'+
							"Once he feels happy again, because in addition now he is  able"+'\n'+
								"to help other people by means of this new foundation.";
				}
				else if(language=="esp")
				{				
					tekst1="Una meta mas que consigue, ha ganado  el campeonato, ha demostrado se "+'\n'+
						"el mejor en cada una de sus peleas y sentir una vez mas"+'\n'+
							" la satisfacción de conseguir su objetivo.";
					
					tekst2="Después de recibir su premio, decidió crear una  fundación para ayudar"+'\n'+
						" a las personas , ya que económicamente no le hace falta nada."+'\n'+
							" Se siente feliz nuevamente con lo que a conseguido personalmente,"+'\n'+
								" y además, de poder ayudar a otras personas por medio de esta nueva fundación.";
				}
			}
		}
		if(player==4)
		{
			if(!end_game)
			{
				if(language=="eng")
				{
					tekst1=PlayerName+" lives in the state of Utah. He is an intelligent man and "+'\n'+
						"worker who loves the challenge, but has not had much luck"+'\n'+
							" with his money situation. in spite of begin an expert software developer.";
					
					tekst2="At the moment "+PlayerName+" is having a great moment in his personal life."+'\n'+
						" He is in love with his fiancée, and it has already "+'\n'+"asked her to marry him. Nevertheless, he wants to have a unique "+'\n'+
							"wedding for his fiancée, but does not have money sufficient.";
					
					tekst3="At the moment that he started to think what he could do, there appeared"+'\n'+
						" a commercial on the TV, announcing Fists For Fighting, and after thinking and "+'\n'+"meditating about it awhile he thought on that was the way in which he"+'\n'+
							" could make sufficient money for his wedding. So he decided to enter.";
					
					tekst4="With this idea in mind,"+PlayerName+" trains his mind and body so as to "+'\n'+
						"gain the victory in the match. This demonstrates "+'\n'+
							"to his fiancée how much he loves her and to win one more challenge in his life.";
				}
				else if(language=="esp")
				{					
					tekst1=PlayerName+" vive en la ciudad de Utah . Es un hombre inteligente "+'\n'+
						"y trabajador que ama los retos , pero no ha tenido mucha suerte"+'\n'+
							"con su economía, a pesar de ser un experto programador de software.";
					
					tekst2="Actualmente "+PlayerName+" vive un gran momento en su vida personal. "+'\n'+
						"Se encuentra enamorado de su novia, y ya le ha pedido matrimonio."+'\n'+
							" Sin embargo, el quiere darle una boda única a su novia,"+'\n'+
								" pero no tiene el dinero suficiente.";
					
					tekst3="En el momento que se sentaba a pensar que podía hacer, apareció un comercial "+'\n'+"en la TV anunciando Fists For Figthing, y después de pensarlo"+'\n'+
						" y meditarlo durante un rato, pensó que era la manera en la que"+'\n'+
							" podía ganar el dinero suficiente para su boda. Así que decidió entrar.";
					
					tekst4="Con esta idea en mente, "+PlayerName+" entrena su mente y su cuerpo para "+'\n'+
						"lograr la victoria en el torneo, demostrarle a su novia cuanto"+'\n'+
							" la ama, y de paso, lograr un reto mas en su vida.";
				}				
			}
			else if(end_game)
			{
				if(language=="eng")
				{					
					tekst1="Thanks to the great motivation on the part of his fiancée, and to their"+'\n'+
						"intelligence and perseverance, "+PlayerName+" crowned"+'\n'+
							"champion of Fists For Fighting.";
					
					tekst2="Finally he obtained the money for the great wedding that he had "+'\n'+
						"promised his fiancée. Finally he could marry the woman who"+'\n'+
							"he loved so much, and now he considers to "+'\n'+"follow boxing, or invest in his own company.";
				}
				else if(language=="esp")
				{				
					tekst1="Gracias a su gran motivación por parte de su novia, a su inteligencia"+'\n'+
						" y perseverancia "+PlayerName+" se corona como campeón"+'\n'+
							" de Fists for Fighting.";
					
					tekst2="Finalmente obtuvo el dinero para esa gran boda que  había prometido,"+'\n'+
						" por fin pudo casarse con la mujer que tanto ama. Y ahora "+'\n'+"considera si seguirá boxeando, o invertirá en su propia empresa.";
				}
			}
		}
		if(player==5)
		{
			if(!end_game)
			{
				if(language=="eng")
				{					
					tekst1=PlayerName+" is from Chicago City. As a boy he had great interest in sports"+'\n'+
						" and started to dedicate himself to boxing. Soon,"+'\n'+
							" the hard training demonstrated that he was ready for great things,"+'\n'+
								" and could be a professional. ";
					
					tekst2="But a horrible accident stopped his career, and it was probable that "+'\n'+"he could not return to boxing. Thanks to much effort ad care,"+'\n'+
						" he recovers little by little. In spite of everything, all "+'\n'+"he wanted was to return to the Ring.";
					
					tekst3="While in the gym and annoucement caught his attention."+'\n'+"It was Fists for Fighting, here was the possibility of returning to "+'\n'+
						"the Ring, to prove to himself that he could realize this challenge."+'\n'+
							" So without doubt, "+PlayerName+" sings to the match.";
					
					tekst4="Now he trains hard to recover all his abilities, and to overcome his opponents"+'\n'+
						" and once and for all to forget the accident that hurt him so much.";
				}
				else if(language=="esp")
				{					
					tekst1=PlayerName+" es de la ciudad de Chicago, desde niño tuvo gran interés"+'\n'+
						" en el deporte, y comenzó a dedicarse al boxeo. Entreno duro y pronto "+'\n'+
							"demostró que estaba listo para cosas grandes, y ser profesional.";
					
					tekst2="Pero un horrible accidente freno su carrera, y había probabilidades de "+'\n'+"que no pudiera volver a boxear. Gracias a mucho esfuerzo y cuidados,"+'\n'+
						" se recupero poco a poco. A pesar de todo, "+'\n'+"lo que el quería era volver a subir a un ring.";
					
					tekst3="Mientras se encontraba en el gym un anuncio llamo su atención, "+'\n'+
						"era Fists for Figthing, esta era la posibilidad de volver al ring, "+'\n'+
							"de probarse a si mismo que podía realizar este reto. "+'\n'+"Así que sin dudarlo "+PlayerName+" se inscribió al torneo.";
					
					tekst4="Ahora entrena duro para recuperar todas sus habilidades, para vencer"+'\n'+
						" a sus oponentes y de una vez por todas olvidar ese accidente que "+'\n'+
							"tanto lo ha lastimado.";
				}				
			}
			else if(end_game)
			{
				if(language=="eng")
				{
					tekst1="Like in the old time, he made dust of his rivals demonstrating that "+'\n'+
						"he was a total athlete, and who´s old injury was history."+'\n'+
							"One who becomes a champion of Fists For Fighting.";
					
					tekst2="Now "+PlayerName+" is looking for the best fighters worldwide, "+'\n'+
						"and defends his championship with success. He is dedicated"+'\n'+
							"completely to boxing as he has always wanted.";
				}
				else if(language=="esp")
				{					
					tekst1="Como en los viejos tiempos, hizo polvo a sus rivales, demostró que es"+'\n'+
						" todo un atleta, y que aquella lesión era historia."+'\n'+
							" Se convirtió en el campeón Fists for Figthing.";
					
					tekst2="Ahora "+PlayerName+" es buscado por los mejores peleadores de todo el"+'\n'+
						" mundo, y defiende su campeonato con éxito. Se dedica "+'\n'+
							"completamente al box, tal y como siempre quiso.";
				}
			}
		}
		if(player==6)
		{
			if(!end_game)
			{
				if(language=="eng")
				{					
					tekst1=PlayerName+" had something bad happen. While his wife and son traveled to "+'\n'+
						"Rio de Janeiro to be with him, they suffered an accident."+'\n'+
							"The bus they traveled on crashed in to a trailer."+'\n'+
								" His wife died.";
					
					tekst2="His son need an operation. But "+PlayerName+" does not have the money "+'\n'+
						"to be able to pay for the operation."+PlayerName+" is desperate,"+'\n'+
							" if his son is not operated on it´s possible he may never walk again.";
					
					tekst3="On the TV they were announcing a match, Fists for Fighting, where he"+'\n'+
						" could make the money he needs for the operation of his son."+'\n'+
							" "+PlayerName+" decides to enter the match, it´s the opportunity"+'\n'+"that he hopes to be able to help his son, and to alleviate the loss of his wife.";
					
					// This caption is shown as written, with the letter e placed right after the
					// name.
					tekst4=PlayerName+"e trains hard to be able to compete in the match, always "+'\n'+
						"having in his mind his son and his wife. they would always"+'\n'+
							" be part on the force that he needs to be able to win this match";
				}
				else if(language=="esp")
				{					
					tekst1=PlayerName+" está pasando por un mal momento. Mientras su esposa "+'\n'+
						"e hijo viajaban a Rio de Janeiro para encontrarse con el, "+'\n'+
							"sufrieron un accidente. El autobús donde viajaban choco con un trailer."+'\n'+
								" Su esposa murió.";
					
					tekst2="Su hijo necesita una operación con urgencia. Pero "+PlayerName+'\n'+
						" no tiene el dinero para poder pagar la operación. "+PlayerName+'\n'+
							" está desesperado, por que si su hijo no es operado, no podrá volver a caminar nunca.";
					
					tekst3="En la TV están anunciando un torneo, Fists for Figthing , done puede ganar"+'\n'+
						" el dinero que necesita para la operación de su hijo."+'\n'+
							" "+PlayerName+" decide entrar al torneo, es la oportunidad que espera para"+'\n'+
								" poder ayudar a su hijo, y para aliviar la perdida de su esposa.";
					
					tekst4=PlayerName+" entrena fuerte para poder competir en el torneo, siempre "+'\n'+
						"teniendo en mente a su hijo y a su esposa que serán parte "+'\n'+
							"de la fuerza que necesita para poder ganar este torneo.";
				}			
			}
			else if(end_game)
			{
				if(language=="eng")
				{					
					tekst1="By force of will and the love of his son have taken "+PlayerName+'\n'+"to defeat each one of his opponents. He has demonstrated this,"+'\n'+"and has risen with each victory fist by fist.";
					
					tekst2=PlayerName+" obtained the money for the operation of his son. "+'\n'+"Now his son can walk, "+PlayerName+" feels satisfied by his effort, "+'\n'+"and now he is enjoying taking walks and seeing his son grow up.";
				}
				else if(language=="esp")
				{				
					tekst1="La fuerza de voluntad y el amor por su hijo han llevado a "+'\n'+PlayerName+" a derrotar a cada uno de sus oponentes. Ha demostrado de que"+'\n'+
						" esta hecho, y se ha levantado con la victoria puño por puño.";
					
					tekst2=PlayerName+" obtuvo el dinero para la operación de su hijo, ahora "+'\n'+
						"su hijo puede caminar, "+PlayerName+" se siente satisfecho por "+'\n'+
							"su esfuerzo, y  ahora se disfruta paseando y viendo crecer a su hijo.";
				}
			}
		}
		if(player==7)
		{
			if(!end_game)
			{
				if(language=="eng")
				{					
					tekst1=PlayerName+" lives in Moscow Russia. In spite of having been born in a very rich "+'\n'+
						"family, at moment "+PlayerName+" does not have a cent,"+'\n'+
							" but he has many problems. All because of his addiction to betting. ";
					
					tekst2="While he does a little training, several people try to get back "+'\n'+"the money owned on his debts by force.";
					
					tekst3="Later, ater many tries, one of these men offer to train "+PlayerName+" so"+'\n'+
						" that he could enter in Fists for Fighting, to win "+'\n'+
							"the tournament  and to be able to have the money necessary to pay off all.";
					
					tekst4="When seeing that the only available option was this, "+PlayerName+" accepted."+'\n'+
						" Now he trains hard to be able to pay his debts.";
				}
				else if(language=="esp")
				{					
					tekst1=PlayerName+" vive en Moscú Rusia. A pesar de haber nacido en una"+'\n'+
						" familia millonaria, actualmente "+PlayerName+" no tiene ni un centavo,"+'\n'+
							" pero si tiene muchos problemas. Todo por su adicción a las apuestas.";
					
					tekst2="Mientras realizaba un poco de entrenamiento, llegaron varias personas "+'\n'+"a tratar de cobrar estas deudas por la fuerza. ";
					
					tekst3="Después de muchos reclamos uno de estos hombres se ofreció para entrenar "+'\n'+"a "+PlayerName+", para que pudiera entrar a Fists for Figthing,"+'\n'+
						" ganar el torneo, y poder tener el dinero necesario para pagarle a todos.";
					
					tekst4="Al ver que era su única opción, "+PlayerName+" acepto. Y ahora entrena "+'\n'+
						"fuerte para poder pagar sus deudas";
				}			
			}
			else if(end_game)
			{
				if(language=="eng")
				{					
					tekst1="He has won it. Now he has the  championship in his hands, "+'\n'+
						"he faced strong fighters, but thanks to still will, "+'\n'+
							"profit comes to them, and his could get the money "+'\n'+
								"to pay all his debts from gambling.";
					
					tekst2=PlayerName+" make payments until he has paid off the last cent that he owes,"+'\n'+"and still have a little money to begin again."+'\n'+"Also to quit his addiction to gambling and to live his life in peace.";
				}
				else if(language=="esp")
				{				
					tekst1="Lo ha logrado. Ahora tiene el campeonato en sus manos, enfrento "+'\n'+
						"a duros peleadores, pero gracias a su voluntad de acero "+'\n'+
							"logro vencerlos, y pudo obtener  el dinero para poder pagar "+'\n'+
								"todas sus deudas de juego.";
					
					tekst2=PlayerName+" pago hasta el último centavo que debía, y pudo quedarse "+'\n'+
						"con un poco de dinero para comenzar de nuevo, "+'\n'+
							"olvidar su adicción al juego y vivir tranquilo.";
				}
			}
		}
				// Intro: the first move is sent under id anim1 and its finish drives next_move.
				// Ending: wait_end runs the timed pan instead.
				if(!end_game)
				{
					poz_camera=new Vector3 (21f,49f,0);
					// Moves the camera to (21, 49, 0) at speed 0.1; when it finishes, end_anim
					// receives anim1 and next_move moves on to the second panel.
					Animate.Instance.MoveTo ("anim1", camera.transform, poz_camera,0.1f);
				
				}
				else if(end_game)
				{	
					// This coroutine starts the ending's only pan two seconds from now.
					StartCoroutine("wait_end");
				}
				// The first caption shows at once for both paths; later captions are swapped in by
				// next_move or pokaz_test_end.
				tekst.text=tekst1;			
	}
	//Music
	IEnumerator muzaa()
	{
		yield return new WaitForSeconds(0.2f);
		if(end_game)
		{
				// The path is sounds/ComicStory/ plus MatEnd[player]; for player 2 that is
				// sounds/ComicStory/3ger_end.
				muza.audio.clip=(AudioClip)Resources.Load ("sounds/ComicStory/"+MatEnd[player]);
				muza.Play();	
		}
		else if(!end_game)
		{
			muza.audio.clip=(AudioClip)Resources.Load ("sounds/ComicStory/"+MatIntro[player]);
			muza.Play();
		}
	}
	/// <summary>
	/// Ending timeline: two seconds after Start it pans to (21, 31.8, 0) at speed 0.065 under id
	/// anim1, then hands over to pokaz_test_end.
	/// </summary>
	IEnumerator wait_end()
	{
		yield return new WaitForSeconds(2);
		poz_camera=new Vector3 (21f,31.8f,0);
		// The id anim1 also reaches end_anim when the move finishes, but next_move does nothing
		// while end_game is true, so only the timers move the ending forward.
		Animate.Instance.MoveTo ("anim1", camera.transform, poz_camera,0.065f);
		StartCoroutine (pokaz_test_end ());
	}
	/// <summary>
	/// Shows tekst2 eight seconds after the pan begins and starts loading eight seconds after that,
	/// about 18 seconds after Start unless a tap comes first.
	/// </summary>
	IEnumerator pokaz_test_end()
	{
		yield return new WaitForSeconds(8);
		tekst.text=tekst2;
		yield return new WaitForSeconds(8);
		startLoading();
	}
	/// <summary>
	/// Handler for Animate's Finished event. It routes each finished move id: white_alpha starts
	/// the loading coroutine directly, anim4 goes to startLoading, and every other id goes to
	/// next_move.
	/// </summary>
	private void end_anim(string id)
	{		
		// The white_alpha path starts the loading coroutine without going through startLoading, so
		// it neither checks nor sets loadingBool and the how-to and loading visuals are not shown.
		if(id=="white_alpha")
		{
			// Both language values start the same coroutine; with a language value other than 0 or
			// 1 nothing starts here.
			if(boxMenu.Language()==0)
			{
			StartCoroutine ("loading");
			}
			else if(boxMenu.Language()==1)
			{
			StartCoroutine ("loading");
			}
			
		}		
			// White_alpha also lands here and goes to next_move, where it matches no id and
			// nothing happens.
			if(id!="anim4")
			{
				StartCoroutine(next_move(id));
			}			
			else if(id=="anim4")
			{
				// The fourth intro move is the last panel, so its finish ends the scene.
				startLoading();
			}
	}
	//next camera
	IEnumerator next_move(string id)
	{
		// The short wait starts the next MoveTo after the Finished handler has returned instead of
		// from inside it.
		yield return new WaitForSeconds(0.01f);
		// The ending has a single pan and uses no chained moves, so nothing is done while end_game
		// is true.
		if(!end_game)
		{
			if(id=="anim1")
			{
				// Only x and y change; z keeps the 0 set in Start.
				poz_camera.x=-1;
				poz_camera.y=21;
				// Logs the new target to the console.
				print(poz_camera);
				tekst.text=tekst2;
				Animate.Instance.MoveTo ("anim2", camera.transform, poz_camera,0.09f);			
			}
			if(id=="anim2")
			{
				poz_camera.x=44;
				poz_camera.y=22;
				print(poz_camera);
				tekst.text=tekst3;
				Animate.Instance.MoveTo ("anim3", camera.transform, poz_camera,0.09f);
			}
			if(id=="anim3")
			{
				poz_camera.x=18;
				poz_camera.y=-15;
				print(poz_camera);
				tekst.text=tekst4;
				Animate.Instance.MoveTo ("anim4", camera.transform, poz_camera,0.09f);
			}		
		}
	}
	/// <summary>
	/// Places and sizes bkg and loads its material for player index numer, and puts the camera at
	/// the matching start point. It reads end_game, so Start must set that flag before calling
	/// this.
	/// </summary>
	void show_bkg(int numer)
	{
		if(!end_game)
		{
			bkg.gameObject.transform.position=new Vector3 (24f,16f,19f);
			// The intro sheet is 102.4 units square, twice the 51.2 used for the ending, which
			// gives the camera room for the four panel moves.
			bkg.gameObject.transform.localScale=new Vector3 (102.4f,102.4f,1f);
			// For numer 0 this loads comic_story/Materials/1mex_intro; if the resource is missing,
			// the cast gives null.
			bkg.renderer.material=(Material)Resources.Load("comic_story/Materials/"+MatIntro[numer]);
			poz_cam_start= new Vector3 (0,51f,-10f);
			camera.transform.position=poz_cam_start;
		}
		if(end_game)
		{
			bkg.gameObject.transform.position=new Vector3 (21.2f,41.5f,19f);
			bkg.gameObject.transform.localScale=new Vector3 (51.2f,51.2f,1f);
			bkg.renderer.material=(Material)Resources.Load("comic_story/Materials/"+MatEnd[numer]);
			// The ending camera starts at x 21, directly above the single pan target of x 21 and y
			// 31.8 set in wait_end.
			poz_cam_start= new Vector3 (21,51f,-10f);
			camera.transform.position=poz_cam_start;
		}
	}
	/// <summary>
	/// Sets ready one second after Start so Update begins to accept taps.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForSeconds(1);
		ready=true;
	}
	/// <summary>
	/// Skips the story on tap: once ready is true, a single touch that ends calls startLoading, and
	/// loadingBool makes repeated taps harmless.
	/// </summary>
	void Update()
	{
		if( ready)
			{			
				// Only exactly one finger counts; multi-touch is ignored.
				if( Input.touchCount == 1 )
				{
					// Acts on the lift of the finger, so a touch is handled once and not on every
					// frame it is held.
					if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						startLoading();
					}
				}
			}
	}
}
