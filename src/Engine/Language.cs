/*
 * Holds the game's interface text in thirteen languages and turns a language code into the row
 * index used to read it. Almost every text table is a two-dimensional array with thirteen rows in
 * one fixed order (EN, TR, DE, FR, ES, RU, GR, IT, AR, CH, ED, ML, PO). Each row pairs a code in
 * column 0 with the text in column 1, so GetLangIndex(code) picks the row and column 1 gives the
 * string. STAGENAMES keeps that row order but has no code column, while the one-dimensional
 * EMESSAGES_ arrays are chosen by their name suffix instead of by index. The instance MSG_ fields
 * are slots for one chosen language's strings; no code in this class fills or reads them.
 */
using System;

namespace Engine
{
	/// <summary>
	/// Static members hold every translation, so any caller can read the tables without an
	/// instance; an instance only carries the MSG_ strings someone assigns to it.
	/// </summary>
	public class Language
	{
		//PAUSE
		public string MSG_GAMEPAUSED;
				 
		//Game Controls
		public string MSG_SETTINGS;
		/// <summary>
		/// Each MSG_ field is an instance string with no initializer, so it is null on a new
		/// Language until a caller assigns it. None of them is read or written inside this class.
		/// </summary>
		public string MSG_EARNED;
		/// <summary>
		/// Shares its stem with the TOTAL table; assigning TOTAL[GetLangIndex(code), 1] here gives
		/// the total label for the chosen code.
		/// </summary>
		public string MSG_TOTAL;

		//Main Menu
		public string MSG_TANKS;
		/// <summary>
		/// MSG_PLAY, MSG_MEDALS and MSG_SHOP sit beside MSG_TANKS as main-menu labels; the first
		/// two share a stem with the PLAY and MEDALS tables, which are read by row index like every
		/// other two-column table.
		/// </summary>
		public string MSG_PLAY;
		public string MSG_MEDALS;
		/// <summary>
		/// No table below is named SHOP; the main-menu shop label in the tables is SERVICEAREA,
		/// whose English row reads SERVICE AREA.
		/// </summary>
		public string MSG_SHOP;

		//Shop Categories
		public string MSG_TURRETS;
		/// <summary>
		/// Category labels for the shop, sharing stems with the TURRETS, BOMBS and EXTRAS tables.
		/// </summary>
		public string MSG_BOMBS;
		public string MSG_EXTRAS;
		/// <summary>
		/// Pairs with SHOPTITLE, the shop header whose rows join new items and upgrades with an
		/// ampersand in most languages.
		/// </summary>
		public string MSG_SHOPTITLE;

		//Upgrades
		public string MSG_SPEED;
		/// <summary>
		/// Tank upgrade labels whose matching tables are ARMOR, BUY, UPGRADE and MAX; MAX stays
		/// nearly the same in every Latin-script row.
		/// </summary>
		public string MSG_ARMOR;
		public string MSG_BUY;
		public string MSG_UPGRADE;
		/// <summary>
		/// Holds the label for an upgrade with no further step; the MAX table keeps MAX for most
		/// rows and MÁX for ES and PO.
		/// </summary>
		public string MSG_MAX;

		//Weapon & Bomb Mod.
		public string MSG_EQUIP;
		//Weapon Mods
		public string MSG_VELO;
		/// <summary>
		/// Weapon upgrade labels whose matching tables are FIRERATE, MAGAZ and RELOADR, with
		/// MSG_VELO beside them paired with VELO.
		/// </summary>
		public string MSG_FIRERATE;
		public string MSG_MAGAZ;
		/// <summary>
		/// The matching table is declared as RELOADR with an extra space before the equals sign,
		/// which has no effect on its name.
		/// </summary>
		public string MSG_RELOADR;

		//Bomb Mods
		public string MSG_DYNAMITE;
		/// <summary>
		/// Bomb names, each sharing its stem with a table further down: MOLOTOV, FIREBALL, MISSILE,
		/// CARPETBOMB and NUKE, plus DYNAMITE for MSG_DYNAMITE.
		/// </summary>
		public string MSG_MOLOTOV;
		public string MSG_FIREBALL;
		public string MSG_MISSILE;
		/// <summary>
		/// The CARPETBOMB table rows name the item in each language; the ES and PO rows give only
		/// the generic word for bombing.
		/// </summary>
		public string MSG_CARPETBOMB;
		public string MSG_NUKE;

		//Extras Mods
		public string MSG_FROZEN;
		/// <summary>
		/// Extra-item names paired with MINE, DRILL, DOG, DBLPWR and SHIELD, plus FROZEN for
		/// MSG_FROZEN.
		/// </summary>
		public string MSG_MINE;
		public string MSG_DRILL;
		public string MSG_DOG;
		public string MSG_DBLPWR;
		/// <summary>
		/// Pairs with the SHIELD table, the last of the extras tables in the file.
		/// </summary>
		public string MSG_SHIELD;

		//Level Complete
		public string MSG_RESUME;
		/// <summary>
		/// Pause and end-of-level menu labels; the tables RESTART, EXIT, SOUND, MUSIC and RESUME
		/// hold their text.
		/// </summary>
		public string MSG_RESTART;
		public string MSG_EXIT;
		public string MSG_SOUND;
		public string MSG_MUSIC;
		/// <summary>
		/// The matching table is spelled LVLCOMp with a lower-case final letter; C# names are
		/// case-sensitive, so code must use exactly that spelling.
		/// </summary>
		public string MSG_LVLCOMP;
		public string MSG_DEFEAT;
		/// <summary>
		/// DEFEAT and VICTORY each supply the end-of-round heading; the field holds whichever text
		/// was last assigned.
		/// </summary>
		public string MSG_VICTORY;
		public string MSG_LEVELUP;
		/// <summary>
		/// MSG_LEVEL is the plain word, while MSG_LEVELUP pairs with LEVELUP for the promotion
		/// message.
		/// </summary>
		public string MSG_LEVEL;

		/// <summary>
		/// Shop action labels sharing stems with the BUYAMMO, REMOVE and SELECTTURRET tables.
		/// </summary>
		public string MSG_BUYAMMO;
		public string MSG_REMOVE;
		public string MSG_SELECTTURRET;
		/// <summary>
		/// Holds coin-only unlock text from UNLOCKCOINS, whose rows mostly break onto two lines
		/// with a carriage return and line feed.
		/// </summary>
		public string MSG_UNLOCKCOINS;
		public string MSG_UNLOCKNOW;
		/// <summary>
		/// UNLOCKLEVEL text contains a {0} placeholder, so if the raw table text is stored here the
		/// level number must still be supplied through string.Format before it is shown.
		/// </summary>
		public string MSG_UNLOCKLEVEL;

		public string MSG_LOADING;
		/// <summary>
		/// The matching table is spelled NEWITMUNLoCK, with a lower-case o, and must be referenced
		/// with that exact casing.
		/// </summary>
		public string MSG_NEWITMUNLOCK;

		/// <summary>
		/// Labels for four coin pack sizes from COINS1 to COINS4; in English they run from a
		/// handful of coins to a treasure chest.
		/// </summary>
		public string MSG_COINS1;
		public string MSG_COINS2;
		public string MSG_COINS3;
		public string MSG_COINS4;
		/// <summary>
		/// Pairs with COINS, the bare word for the currency.
		/// </summary>
		public string MSG_COINS;

		/// <summary>
		/// Three general in-game message slots; no table in this class carries these exact names.
		/// </summary>
		public string MSG_GAMEMSG1;
		public string MSG_GAMEMSG2;
		public string MSG_GAMEMSG3;

		/// <summary>
		/// Game messages sharing stems with TOUCHBOMB, ERROR and EXITG; EXITG holds a yes-or-no
		/// question about leaving the game.
		/// </summary>
		public string MSG_TOUCHBOMB;
		public string MSG_ERROR;
		public string MSG_EXITG;

		/// <summary>
		/// Daily reward labels paired with DAILYBONUS and SELECTGIFT.
		/// </summary>
		public string MSG_DAILYBONUS;
		public string MSG_SELECTGIFT;

		/// <summary>
		/// Pairs with BUYCOINS, the label for purchasing coins.
		/// </summary>
		public string MSG_BUYCOINS;

		/// <summary>
		/// Paired with TANYAISACTION and TANYACOIN; the field name uses the spelling ISANCTION
		/// while the table is TANYAISACTION.
		/// </summary>
		public string MSG_TANYAISANCTION;
		public string MSG_TANYACOIN;

		/// <summary>
		/// Paired with JEEPISACTION and JEEPCOIN, which give the same two messages as the Tanya
		/// tables for a vehicle.
		/// </summary>
		public string MSG_JEEPISANCTION;
		public string MSG_JEEPCOIN;

		/// <summary>
		/// Display names for the selectable languages, each written in its own language; Langs[i]
		/// belongs with LangCodes[i]. There are eleven entries, AR and CH are absent, and the order
		/// is not the table row order.
		/// </summary>
		public static string[] Langs =
		{
			"Deutsch","English","Français", "ελληνικά", "Indonesia", "Italiano", "Melayu", "Português", "русский", "Español", "Türkçe"
		};

		/// <summary>
		/// Codes parallel to Langs. A position in this array is not a table row: FR is at position
		/// 2 here, but GetLangIndex("FR") returns 3, so convert a code through GetLangIndex before
		/// indexing a table.
		/// </summary>
		public static string[] LangCodes =
		{
			"DE","EN","FR", "GR", "ED", "IT", "ML", "PO", "RU", "ES", "TR"
		};

		/// <summary>
		/// Layout shared by the two-column tables: for example TANYAISACTION[GetLangIndex("DE"), 1]
		/// reads row 2, the German line, while [row, 0] gives the code itself. The AR and CH rows
		/// here hold empty text.
		/// </summary>
		public static string[,] TANYAISACTION =
		{
			{"EN","TANYA IS ALREADY IN ACTION!"},
			{"TR","TANYA ZATEN AKTİF!"}, 
			{"DE","TANYA IST BEREITS IN AKTION!"},
			{"FR","TANYA EST DÉJÀ EN ACTION !"}, 
			{"ES","TANYA YA ESTÁ EN ACCIÓN!"}, 
			{"RU","ТАНЯ УЖЕ В ДЕЙСТВИИ!"}, 
			{"GR", "ΤΆΝΙΑ ΕΊΝΑΙ ΉΔΗ ΣΕ ΔΡΆΣΗ!"}, 
			{"IT", "TANYA È GIÀ IN AZIONE!"},			
			{"AR", "" },			
			{"CH", "" }	,
			{"ED", "TANYA SUDAH DALAM TINDAKAN!"},
			{"ML", "TANYA SEDANG DALAM TINDAKAN!"},
			{"PO", "TANYA JÁ ESTÁ EM AÇÃO!"}
		};
 
		/// <summary>
		/// Same row order as TANYAISACTION; the text tells the player that there are too few coins
		/// for that character.
		/// </summary>
		public static string[,] TANYACOIN =
		{
			{"EN","NOT ENOUGH COINS FOR TANYA!"},
			{"TR","TANYA İÇİN YETERLİ SİKKE YOK!"}, 
			{"DE","NICHT GENÜGEND MÜNZEN FÜR TANYA!"},
			{"FR","PAS ASSEZ DE PIÈCES POUR TANYA!"}, 
			{"ES","NO HAY SUFICIENTES MONEDAS PARA TANYA!"}, 
			{"RU","НЕ ХВАТАЕТ МОНЕТ ДЛЯ ТАНЯ!"}, 
			{"GR", "ΔΕΝ ΥΠΆΡΧΟΥΝ ΑΡΚΕΤΆ ΚΈΡΜΑΤΑ ΓΙΑ ΤΆΝΙΑ!"}, 
			{"IT", "NON ABBASTANZA MONETE PER TANYA!"},			
			{"AR", "" },			
			{"CH", "" }	,
			{"ED", "TIDAK CUKUP UANG UNTUK TANYA!"},
			{"ML", "TIDAK CUKUP DUIT SYILING UNTUK TANYA!"},
			{"PO", "MOEDAS NÃO SUFICIENTE PARA TANYA!"}	
		};
		
		/// <summary>
		/// Follows the same row order as TANYAISACTION and keeps the vehicle name unchanged in
		/// every non-empty row, including the Cyrillic and Greek ones.
		/// </summary>
		public static string[,] JEEPISACTION =
		{
			{"EN","HUMVEE IS ALREADY IN ACTION!"},
			{"TR","HUMVEE ZATEN AKTİF!"}, 
			{"DE","HUMVEE IST BEREITS IN AKTION!"},
			{"FR","HUMVEE EST DÉJÀ EN ACTION !"}, 
			{"ES","HUMVEE YA ESTÁ EN ACCIÓN!"}, 
			{"RU","HUMVEE УЖЕ В ДЕЙСТВИИ!"}, 
			{"GR", "HUMVEE ΕΊΝΑΙ ΉΔΗ ΣΕ ΔΡΆΣΗ!"}, 
			{"IT", "HUMVEE È GIÀ IN AZIONE!"},			
			{"AR", "" },			
			{"CH", "" }	,
			{"ED", "HUMVEE SUDAH DALAM TINDAKAN!"},
			{"ML", "HUMVEE SEDANG DALAM TINDAKAN!"},
			{"PO", "HUMVEE JÁ ESTÁ EM AÇÃO!"}			
		};

		/// <summary>
		/// Coin-shortage counterpart of JEEPISACTION, again with empty AR and CH rows.
		/// </summary>
		public static string[,] JEEPCOIN =
		{
			{"EN","NOT ENOUGH COINS FOR HUMVEE!"},
			{"TR","HUMVEE İÇİN YETERLİ SİKKE YOK!"}, 
			{"DE","NICHT GENÜGEND MÜNZEN FÜR HUMVEE!"},
			{"FR","PAS ASSEZ DE PIÈCES POUR HUMVEE!"}, 
			{"ES","NO HAY SUFICIENTES MONEDAS PARA HUMVEE!"}, 
			{"RU","НЕ ХВАТАЕТ МОНЕТ ДЛЯ HUMVEE!"}, 
			{"GR", "ΔΕΝ ΥΠΆΡΧΟΥΝ ΑΡΚΕΤΆ ΚΈΡΜΑΤΑ ΓΙΑ HUMVEE!"}, 
			{"IT", "NON ABBASTANZA MONETE PER HUMVEE!"},			
			{"AR", "" },			
			{"CH", "" }	,
			{"ED", "TIDAK CUKUP UANG UNTUK HUMVEE!"},
			{"ML", "TIDAK CUKUP DUIT SYILING UNTUK HUMVEE!"},
			{"PO", "MOEDAS NÃO SUFICIENTE PARA HUMVEE!"}		
		};

		/// <summary>
		/// Buy-coins label; its casing is mixed, unlike the all-capital character messages above.
		/// </summary>
		public static string[,] BUYCOINS =
		{
			{"EN","Buy Coins"},
			{"TR","Sikke Satın Al"}, 
			{"DE","Coins kaufen"},
			{"FR","Acheter des Pièces"}, 
			{"ES","Comprar Monedas"}, 
			{"RU","купите монеты"}, 
			{"GR", "Αγορά νομίσματα"}, 
			{"IT", "Acquista monete"},			
			{"AR", "" },			
			{"CH", "" }	,
			{"ED", "Beli koin"},
			{"ML", "Beli syiling"},
			{"PO", "Comprar moedas"}				
		};
		
		/// <summary>
		/// Heading for picking a daily reward; the AR and CH rows are empty strings.
		/// </summary>
		public static string[,] SELECTGIFT =
		{
			{"EN", "Choose Your Gift"},
			{"TR", "Ödülünü Seç"},
			{"DE", "Wählen Sie Ihr Geschenk"},
			{"FR", "Choisissez votre cadeau"},
			{"ES", "Escoge tu artículo"},
			{"RU", "Выберите свой подарок"},
			{"GR", "Επιλέξτε το δώρο σας"},
			{"IT", "Scegli il tuo regalo"},
			{"AR", ""},
			{"CH", ""},
			{"ED", "Pilih hadiah Anda"},
			{"ML", "Pilih hadiah anda"},
			{"PO", "Escolha o seu presente"}
		};

		/// <summary>
		/// Daily reward title, in the same thirteen-row order as every two-column table.
		/// </summary>
		public static string[,] DAILYBONUS =
		{
			{"EN", "Daily Gift"},
			{"TR", "Günlük Ödül"},
			{"DE", "Tägliches Geschenk"},
			{"FR", "Cadeau tous les jours"},
			{"ES", "Regalo diario"},
			{"RU", "День подарков"},
			{"GR", "Καθημερινή δώρο"},
			{"IT", "Dono quotidiano"},
			{"AR", ""},
			{"CH", ""},
			{"ED", "Hadiah harian"},
			{"ML", "Hadiah Harian"},
			{"PO", "Presente diário"}
		};
						 
		/// <summary>
		/// Generic error text; a lookup for AR or CH returns an empty string, since no row falls
		/// back to English.
		/// </summary>
		public static string[,] ERROR =
		{
			{"EN","Unknown Error!"},
			{"TR","Bilinmeyen Hata!"}, 
			{"DE","Unbekannter Fehler!"},
			{"FR","Erreur inconnue!"}, 
			{"ES","Error desconocido!"}, 
			{"RU","Неизвестная ошибка!"}, 
			{"GR", "Άγνωστο σφάλμα!"}, 
			{"IT", "Errore sconosciuto!"},			
			{"AR", "" },			
			{"CH", "" }	,
			{"ED", "Error tidak diketahui!"},
			{"ML", "Ralat yang tidak diketahui!"},
			{"PO", "Erro desconhecido!"}	
		};
		
		/// <summary>
		/// Exit confirmation question; the GR row ends with the Greek question mark, which looks
		/// like a semicolon.
		/// </summary>
		public static string[,] EXITG =
		{
			{"EN","Do you want to exit the game?"},
			{"TR","Oyundan çıkmak mı istiyorsun?"}, 
			{"DE","Möchten Sie das Spiel beenden?"},
			{"FR","Vous voulez quitter le jeu ?"}, 
			{"ES","Quieres salir del juego?"}, 
			{"RU","Вы хотите выйти из игры?"}, 
			{"GR", "Θέλετε να βγείτε από το παιχνίδι;"}, 
			{"IT", "Vuoi uscire dal gioco?"},			
			{"AR", "" },			
			{"CH", "" }	,
			{"ED", "Apakah Anda ingin untuk keluar permainan?"},
			{"ML", "Adakah anda mahu keluar dari Permainan?"},
			{"PO", "Você quer sair do jogo?"}		
		};

		/// <summary>
		/// The first table in the file whose AR and CH rows both contain text.
		/// </summary>
		public static string[,] GAMEPAUSED =
		{
			{"EN","Game paused"},
			{"TR","Oyun durdu"}, 
			{"DE","Spiel Pausiert"},
			{"FR","Jeu en pause"},
			{"ES","Juego pausado"}, 
			{"RU","Игра приостановлена"}, 
			{"GR", "Παιχνίδι παύση"},
			{"IT", "Gioco in pausa"},			
			{"AR", "إيقاف اللعبة مؤقتاً" },			
			{"CH", "游戏暂停" }	,
			{"ED", "Permainan berhenti"},
			{"ML", "Permainan dihentikan seketika"},
			{"PO", "Jogo pausado"}
		};
		/// <summary>
		/// Thirteen rows in GetLangIndex order with no code column, so
		/// STAGENAMES[GetLangIndex(code), s] gives the name of stage slot s for s from 0 to 4. The
		/// CH row is all empty strings and the AR row leaves its last slot empty.
		/// </summary>
		public static string[,] STAGENAMES =
		{
			{"First Blood", "Ambush In The Jungle", "Raid On The Beach", "Broken City", "Area 51"},
			{"İlk Kan", "Ormanda Pusu", "Sahilde Baskın", "Bitik Şehir", "51.Bölge"},
			{"Erstes Blut", "Hinterhalt im Dschungel", "Raid am Strand", "Gebrochene Stadt", "Area 51"},
			{"Premier Sang", "Embuscade Dans La Jungle", "Raid sur la plage", "Ville Brisé", "Area 51"},
			{"Primera Sangre", "Emboscada En La Jungla", "Incursión en la playa", "Ciudad Rota", "Area 51"},
			{"Первая кровь", "Засада в джунглях", "Рейд на пляже", "Разрушенный пустыня", "Площадь 51"},
			{"Πρώτο αίμα", "Ενέδρα στη ζούγκλα", "Επιδρομή στην παραλία", "Σπασμένα πόλη.", "περιοχή 51"},
			{"Prima Di Sangue", "Agguato nella giungla", "Raid sulla spiaggia", "Rotto Città", "Area 51"},
			{"الدم الأول", "المدينة المكسورة", "الصحراء خراب", "كمين في الغابة", ""},
			{"", "", "", "", ""},
			{"Darah Pertama", "Ambush di hutan", "Raid di pantai", "Patah Kota", "Area 51"},
			{"Darah Yang Pertama", "Serangan hendap di dalam hutan", "Menyerang di pantai", "Bandar Patah", "Area 51"},
			{"Primeiro Sangue","Emboscada na selva","Raid na praia","Cidade de partida","área 51"}
		};
		/// <summary>
		/// Eight two- or three-line hints in Turkish. Convert.ToChar(13) followed by
		/// Convert.ToChar(10) inserts a carriage return and line feed between lines, and the
		/// trailing comma after the last element adds nothing, so Length is 8.
		/// </summary>
		public static string[] EMESSAGES_TR =
		{
			"Daha etkili silahlar"+Convert.ToChar(13) +Convert.ToChar(10) + "kullanarak bölümleri geç.",
			"Servis Alanına giderek"+Convert.ToChar(13) +Convert.ToChar(10)+ "silahlarını ve tankını"+Convert.ToChar(13) +Convert.ToChar(10)+ "güncelle.",
			"Eylem başlamadan önce"+Convert.ToChar(13) +Convert.ToChar(10)+ "silahlarını donan.",
			"Servis Alanından yeni"+Convert.ToChar(13) +Convert.ToChar(10)+ "silahlar satın al.",
			"Silahlarını güncelleyerek"+Convert.ToChar(13) +Convert.ToChar(10)+ "daha hızlı ve etkili ol.",
			"Düşmanları kör noktalara"+Convert.ToChar(13) +Convert.ToChar(10)+ "gelmeden alt etmelisin.",
			"Deli gibi ateş etme!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Şarjörünü kontrol et.",
			"Düşman uçaklarını"+Convert.ToChar(13) +Convert.ToChar(10)+ "takip etme.",			
		};
		/// <summary>
		/// The EMESSAGES_ arrays are one-dimensional and chosen by suffix, not by GetLangIndex.
		/// Index 0 to 7 give the same hint across the arrays shown, and none exists for AR or CH.
		/// </summary>
		public static string[] EMESSAGES_EN =
		{
			"Pass the levels by"+Convert.ToChar(13) +Convert.ToChar(10)+ "using more effective weapons.",
			"Update your weapons and"+Convert.ToChar(13) +Convert.ToChar(10)+ "tanks in the Service Area.",
			"Equip your weapons"+Convert.ToChar(13) +Convert.ToChar(10)+ "before starting action.",
			"Buy new weapons in"+Convert.ToChar(13) +Convert.ToChar(10)+ "the Service Area.",
			"Be faster and more effective"+Convert.ToChar(13) +Convert.ToChar(10)+ "by updating your weapons.",
			"You must destroy enemies"+Convert.ToChar(13) +Convert.ToChar(10)+ "before the blind spot.",
			"Do not shoot like crazy!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Check the magazine.",
			"Do not follow flying"+Convert.ToChar(13) +Convert.ToChar(10)+ "enemies.",
		};
		/// <summary>
		/// Entries 1 and 4 contain two line breaks, so they show on three lines, and entry 1 keeps
		/// a leading space on its second line.
		/// </summary>
		public static string[] EMESSAGES_DE =
		{
			"Übergeben Sie die Ebenen"+Convert.ToChar(13) +Convert.ToChar(10)+ "mit effektivere Waffen.",
			"Aktualisieren Sie Ihre"+Convert.ToChar(13) +Convert.ToChar(10)+ " Waffen und Panzer im"+Convert.ToChar(13) +Convert.ToChar(10)+ "Service-Bereich.",
			"Statten Sie Ihre Waffen,"+Convert.ToChar(13) +Convert.ToChar(10)+ "bevor Maßnahmen.",
			"Kaufen Sie neue"+Convert.ToChar(13) +Convert.ToChar(10)+ "Waffen im Service-Bereich.",
			"Werden Sie schneller und"+Convert.ToChar(13) +Convert.ToChar(10)+ "effektiver, indem Sie"+Convert.ToChar(13) +Convert.ToChar(10)+ "aktualisieren Ihre Waffen.",
			"Sie müssen Feinde"+Convert.ToChar(13) +Convert.ToChar(10)+ "vor den blinden Fleck zerstören.",
			"Nicht schießen wie verrückt!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Das Magazin zu überprüfen.",
			"Folgen Sie fliegende"+Convert.ToChar(13) +Convert.ToChar(10)+ "Feinde nicht.",
		};
		/// <summary>
		/// French hints; entries 1 and 4 break onto three lines.
		/// </summary>
		public static string[] EMESSAGES_FR =
		{
			"Passer les niveaux à"+Convert.ToChar(13) +Convert.ToChar(10)+ "l'aide d'armes plus efficaces.",
			"Mise à jour de vos armes"+Convert.ToChar(13) +Convert.ToChar(10)+ "et des chars dans la"+Convert.ToChar(13) +Convert.ToChar(10)+ "zone de service.",
			"Équipez vos armes avant"+Convert.ToChar(13) +Convert.ToChar(10)+ "de commencer l'action.",
			"Acheter de nouvelles armes"+Convert.ToChar(13) +Convert.ToChar(10)+ "dans la zone de service.",
			"Soyez plus rapide et plus"+Convert.ToChar(13) +Convert.ToChar(10)+ "efficace en mettant à"+Convert.ToChar(13) +Convert.ToChar(10)+ "jour vos armes.",
			"Vous devez détruire les"+Convert.ToChar(13) +Convert.ToChar(10)+ "ennemis avant la tache aveugle.",
			"Ne pas tirer comme un fou!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Vérifiez le magasin.",
			"Ne suivez pas les"+Convert.ToChar(13) +Convert.ToChar(10)+ "ennemis volants.",
		};
		/// <summary>
		/// Spanish hints; entries 0 and 4 break onto three lines.
		/// </summary>
		public static string[] EMESSAGES_ES =
		{
			"Pasar los niveles mediante y"+Convert.ToChar(13) +Convert.ToChar(10)+ "el uso de las armas"+Convert.ToChar(13) +Convert.ToChar(10)+ "más eficaces.",
			"Actualizar tus armas"+Convert.ToChar(13) +Convert.ToChar(10)+ "tanques en el área de servicio.",
			"Equipar sus armas antes"+Convert.ToChar(13) +Convert.ToChar(10)+ "de iniciar la acción.",
			"Compra nuevas armas"+Convert.ToChar(13) +Convert.ToChar(10)+ "en el área de servicio.",
			"Ser más rápido y más eficaz"+Convert.ToChar(13) +Convert.ToChar(10)+ "mediante la actualización"+Convert.ToChar(13) +Convert.ToChar(10)+ "de sus armas.",
			"Debes destruir enemigos"+Convert.ToChar(13) +Convert.ToChar(10)+ "antes el punto ciego.",
			"No disparar a lo loco!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Compruebe la revista.",
			"No siga enemigos"+Convert.ToChar(13) +Convert.ToChar(10)+ "voladores.",
		};
		/// <summary>
		/// Russian hints, each split into exactly two lines.
		/// </summary>
		public static string[] EMESSAGES_RU =
		{
			"Пройти уровни с помощью"+Convert.ToChar(13) +Convert.ToChar(10)+ "более эффективного оружия.",
			"Обновление вашего оружия"+Convert.ToChar(13) +Convert.ToChar(10)+ "и танков в зоне обслуживания.",
			"Одета оружие перед"+Convert.ToChar(13) +Convert.ToChar(10)+ "началом действия.",
			"Купить новое оружие"+Convert.ToChar(13) +Convert.ToChar(10)+ "в зоне обслуживания.",
			"Будьте быстрее и эффективнее,"+Convert.ToChar(13) +Convert.ToChar(10)+ "обновляя свое оружие.",
			"Вы должны уничтожить врагов,"+Convert.ToChar(13) +Convert.ToChar(10)+ "прежде чем слепое пятно.",
			"Не стреляйте, как сумасшедший!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Проверьте журнал.",
			"Не следуйте летающих"+Convert.ToChar(13) +Convert.ToChar(10)+ "врагов.",
		};
		/// <summary>
		/// Greek hints; entries 1, 4 and 5 break onto three lines.
		/// </summary>
		public static string[] EMESSAGES_GR =
		{
			"Περάσει τα επίπεδα με τη"+Convert.ToChar(13) +Convert.ToChar(10)+ "χρήση πιο αποτελεσματικών όπλων.",
			"Ενημέρωση σας όπλα και"+Convert.ToChar(13) +Convert.ToChar(10)+ "τις δεξαμενές στην περιοχή"+Convert.ToChar(13) +Convert.ToChar(10)+ " του υπηρεσία.",
			"Εξοπλίστε τα όπλα σας,"+Convert.ToChar(13) +Convert.ToChar(10)+ "πριν από την έναρξη δράσης.",
			"Αγοράζουν νέα όπλα στο"+Convert.ToChar(13) +Convert.ToChar(10)+ "τομέα της υπηρεσίας.",
			"Είναι ταχύτερη και πιο"+Convert.ToChar(13) +Convert.ToChar(10)+ "αποτελεσματική από την"+Convert.ToChar(13) +Convert.ToChar(10)+ "ενημέρωση όπλα σας.",
			"Θα πρέπει να καταστρέψει"+Convert.ToChar(13) +Convert.ToChar(10)+ "τους εχθρούς πριν από"+Convert.ToChar(13) +Convert.ToChar(10)+ "το τυφλό σημείο.",
			"Μην πυροβολείτε σαν τρελός!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Ελέγξτε το περιοδικό.",
			"Δεν μπορεί να ακολουθήσει"+Convert.ToChar(13) +Convert.ToChar(10)+ "τα ιπτά.",
		};
		/// <summary>
		/// Italian hints; entries 1, 4 and 5 break onto three lines.
		/// </summary>
		public static string[] EMESSAGES_IT =
		{
			"Passare i livelli"+Convert.ToChar(13) +Convert.ToChar(10)+ "utilizzando armi più efficaci.",
			"Aggiornare le tue armi"+Convert.ToChar(13) +Convert.ToChar(10)+ "e carri armati in"+Convert.ToChar(13) +Convert.ToChar(10)+ "Area di Servizio.",
			"Dotare le armi prima"+Convert.ToChar(13) +Convert.ToChar(10)+ "di iniziare l'azione.",
			"Acquistare nuove armi"+Convert.ToChar(13) +Convert.ToChar(10)+ "in Area di Servizio.",
			"Essere più veloce e più"+Convert.ToChar(13) +Convert.ToChar(10)+ "efficace aggiornando"+Convert.ToChar(13) +Convert.ToChar(10)+ "le tue armi.",
			"È necessario distruggere i"+Convert.ToChar(13) +Convert.ToChar(10)+ "nemici prima che il"+Convert.ToChar(13) +Convert.ToChar(10)+ "punto cieco.",
			"Non sparare come un matto!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Controllare il caricatore.",
			"Non seguire i nemici"+Convert.ToChar(13) +Convert.ToChar(10)+ "volanti.",
		};
		/// <summary>
		/// Hints for the ED code; entries 0 and 4 break onto three lines.
		/// </summary>
		public static string[] EMESSAGES_ED =
		{
			"Melewati tingkat dengan"+Convert.ToChar(13) +Convert.ToChar(10)+ "menggunakan senjata"+Convert.ToChar(13) +Convert.ToChar(10)+ "lebih efektif..",
			"Memperbarui senjata dan"+Convert.ToChar(13) +Convert.ToChar(10)+ "tank di Area layanan Anda.",
			"Melengkapi senjata Anda"+Convert.ToChar(13) +Convert.ToChar(10)+ "sebelum memulai tindakan.",
			"Membeli senjata baru"+Convert.ToChar(13) +Convert.ToChar(10)+ "di wilayah layanan.",
			"Lebih cepat dan lebih"+Convert.ToChar(13) +Convert.ToChar(10)+ "efektif dengan memperbarui"+Convert.ToChar(13) +Convert.ToChar(10)+ "senjata Anda.",
			"Anda harus menghancurkan"+Convert.ToChar(13) +Convert.ToChar(10)+ "musuh sebelum blind spot.",
			"Jangan tembak seperti gila!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Periksa majalah.",
			"Tidak mengikuti musuh"+Convert.ToChar(13) +Convert.ToChar(10)+ "terbang.",
		};
		/// <summary>
		/// Hints for the ML code; entries 0, 1 and 4 break onto three lines.
		/// </summary>
		public static string[] EMESSAGES_ML =
		{
			"Lulus peringkat dengan"+Convert.ToChar(13) +Convert.ToChar(10)+ "menggunakan senjata yang"+Convert.ToChar(13) +Convert.ToChar(10)+ "lebih berkesan.",
			"Kemas kini senjata dan"+Convert.ToChar(13) +Convert.ToChar(10)+ "kereta kebal anda di"+Convert.ToChar(13) +Convert.ToChar(10)+ "Kawasan Perkhidmatan.",
			"Melengkapkan senjata anda"+Convert.ToChar(13) +Convert.ToChar(10)+ "sebelum memulakan tindakan.",
			"Membeli senjata baru"+Convert.ToChar(13) +Convert.ToChar(10)+ "di Kawasan Perkhidmatan.",
			"Menjadi lebih cepat dan lebih"+Convert.ToChar(13) +Convert.ToChar(10)+ "berkesan dengan mengemas"+Convert.ToChar(13) +Convert.ToChar(10)+ "kini senjata anda.",
			"Anda harus menghancurkan"+Convert.ToChar(13) +Convert.ToChar(10)+ "musuh sebelum blind spot.",
			"Jangan menembak seperti gila!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Semak majalah.",
			"Tidak mengikut musuh-musuh"+Convert.ToChar(13) +Convert.ToChar(10)+ "terbang.",
		};
		/// <summary>
		/// Portuguese hints; entry 5 breaks onto three lines.
		/// </summary>
		public static string[] EMESSAGES_PO =
		{
			"Passe os níveis usando"+Convert.ToChar(13) +Convert.ToChar(10)+ "armas mais eficazes.",
			"Atualize suas armas e"+Convert.ToChar(13) +Convert.ToChar(10)+ "tanques na área de serviço.",
			"Equipar suas armas antes"+Convert.ToChar(13) +Convert.ToChar(10)+ "de iniciar a ação.",
			"Comprar novas armas"+Convert.ToChar(13) +Convert.ToChar(10)+ "na área de serviço.",
			"Ser mais rápida e"+Convert.ToChar(13) +Convert.ToChar(10)+ "eficaz, atualizando suas armas.",
			"Você deve destruir os"+Convert.ToChar(13) +Convert.ToChar(10)+ "inimigos antes que"+Convert.ToChar(13) +Convert.ToChar(10)+ "o ponto cego.",
			"Não atire como louco!"+Convert.ToChar(13) +Convert.ToChar(10)+ "Verifique a revista.",
			"Não siga os inimigos"+Convert.ToChar(13) +Convert.ToChar(10)+ "voadores.",
		};
		/// <summary>
		/// Most rows split the message onto two lines with CR LF. The FR row splits it onto three,
		/// and the CH row has no break.
		/// </summary>
		public static string[,] UNLOCKCOINS =
		{
			{"EN", "Unlocks only"+Convert.ToChar(13) +Convert.ToChar(10)+ "with coins."},
			{"TR", "Sadece sikke"+Convert.ToChar(13) +Convert.ToChar(10)+ "ile açılır."}, 
			{"DE", "Hebt die Sperre"+Convert.ToChar(13) +Convert.ToChar(10)+ "nur mit Münzen."},
			{"FR", "Se débloque"+Convert.ToChar(13) +Convert.ToChar(10)+ "seulement"+Convert.ToChar(13) +Convert.ToChar(10)+ "avec des pièces."}, 
			{"ES", "Desbloquea sólo"+Convert.ToChar(13) +Convert.ToChar(10)+ "con monedas"}, 
			{"RU", "Открывает только"+Convert.ToChar(13) +Convert.ToChar(10)+ "с монетами"}, 
			{"GR", "Ξεκλειδώνει"+Convert.ToChar(13) +Convert.ToChar(10)+ "μόνο με κέρματα"}, 
			{"IT", "Sblocca solo"+Convert.ToChar(13) +Convert.ToChar(10)+ "con monete"},			
			{"AR", "يفتح إلا مع "+Convert.ToChar(13) +Convert.ToChar(10)+ "القطع النقدية" },
			{"CH", "解锁只能用金币"},
			{"ED", "Membuka hanya"+Convert.ToChar(13) +Convert.ToChar(10)+ "dengan koin"},
			{"ML", "Membuka hanya"+Convert.ToChar(13) +Convert.ToChar(10)+ "dengan syiling"},
			{"PO", "Destrava apenas"+Convert.ToChar(13) +Convert.ToChar(10)+ "com moedas"}
		};
		/// <summary>
		/// {0} is a composite-format placeholder, so string.Format(UNLOCKLEVEL[0, 1], 5) yields
		/// "Unlocks on ", CR LF, "Level 5 ". The text must pass through such a call before display
		/// or the braces appear literally. Word order varies, as in the TR row, where {0} comes
		/// first.
		/// </summary>
		public static string[,] UNLOCKLEVEL =
		{
			{"EN", "Unlocks on "+Convert.ToChar(13) +Convert.ToChar(10)+  "Level {0} "}, 
			{"TR", "Seviye {0}`de "+Convert.ToChar(13) +Convert.ToChar(10)+ "açılır"},
			{"DE", "Entsperren auf "+Convert.ToChar(13) +Convert.ToChar(10)+ "Ebene {0}"},
			{"FR", "Débloquez au "+Convert.ToChar(13) +Convert.ToChar(10)+ "niveau {0}"}, 
			{"ES", "Desbloquear en "+Convert.ToChar(13) +Convert.ToChar(10)+ "el nivel {0}"}, 
			{"RU", "Открой на "+Convert.ToChar(13) +Convert.ToChar(10)+ "уровне {0}"}, 
			{"GR", "Ξεκλειδώστε "+Convert.ToChar(13) +Convert.ToChar(10)+ "στο επίπεδο {0}"}, 
			{"IT", "Sbloccare "+Convert.ToChar(13) +Convert.ToChar(10)+ "il livello {0}"},			
			{"AR", "{0}فتح في مستوى " },
			{"CH", "解锁{0}级"},
			{"ED", "Membuka "+Convert.ToChar(13) +Convert.ToChar(10)+ "tingkat {0}"},
			{"ML", "Buka kunci "+Convert.ToChar(13) +Convert.ToChar(10)+ "di tingkat {0}"},
			{"PO", "Desbloqueie "+Convert.ToChar(13) +Convert.ToChar(10)+ "no nível {0}"}
		};
		//GAME MESSAGES
		public static string[,] TOUCHBOMB =
		{
			{"EN", "Touch the bomb area!"},
			{"TR","Bomba alanına dokunun!"}, 
			{"DE","Tippen Sie auf die Bombe Bereich!"},
			{"FR","Touchez la zone de la bombe!"}, 
			{"ES","Toque el área de bomba!"}, 
			{"RU","Коснитесь области бомба!"}, 
			{"GR", "Αγγίξτε την περιοχή βόμβα!"}, 
			{"IT", "Toccare l'area bomba!"},			
			{"AR", "فتح الآن!" },			
			{"CH", "解锁现在 ！" }	,
			{"ED", "Menyentuh area bom!"},
			{"ML", "Sentuh kawasan bom!"},
			{"PO", "Toque na área de bomba!"}				
		};

		/// <summary>
		/// Smallest coin pack name; the English row reads Handful Of Coins.
		/// </summary>
		public static string[,] COINS1 =
		{
			{"EN", "Handful Of Coins"},
			{"TR","Bir Avuç Sikke"}, 
			{"DE","Handvoll Münzen"},
			{"FR","Poignée De Pièces"}, 
			{"ES","Puñado De Monedas"}, 
			{"RU","Горсть монет"}, 
			{"GR", "Χούφτα κέρματα"}, 
			{"IT", "Manciata Di Monete"},			
			{"AR", "فتح الآن!" },			
			{"CH", "解锁现在 ！" }	,
			{"ED", "Segenggam Koin"},
			{"ML", "Beberapa Duit Syiling"},
			{"PO", "Punhado De Moedas"}				
		};

		/// <summary>
		/// Bare currency word, used alone or after a number; the RU and GR rows are declined forms.
		/// </summary>
		public static string[,] COINS =
		{
			{"EN", "Coins"},
			{"TR","Sikke"}, 
			{"DE","Münzen"},
			{"FR","Pièces"}, 
			{"ES","Monedas"}, 
			{"RU","монет"}, 
			{"GR", "κερμάτων"}, 
			{"IT", "Monete"},			
			{"AR", "فتح الآن!" },			
			{"CH", "解锁现在 ！" }	,
			{"ED", "Koin"},
			{"ML", "Syiling"},
			{"PO", "Moedas"}		
		};

		/// <summary>
		/// Second coin pack name.
		/// </summary>
		public static string[,] COINS2 =
		{
			{"EN", "Helmet Of Coins"},
			{"TR","Kask Dolusu Sikke"}, 
			{"DE","Helm Mit Münzen"},
			{"FR","Casque De Pièces"}, 
			{"ES","Casco De Monedas"}, 
			{"RU","Шлем из монет"}, 
			{"GR", "Κράνος κερμάτων"}, 
			{"IT", "Casco Di Monete"},			
			{"AR", "فتح الآن!" },			
			{"CH", "解锁现在 ！" }	,
			{"ED", "Helm Koin"},
			{"ML", "Topi Keledar Duit Syiling"},
			{"PO", "Capacete De Moedas"}		
		};

		/// <summary>
		/// Third coin pack name.
		/// </summary>
		public static string[,] COINS3 =
		{
			{"EN", "Bag Of Coins"},
			{"TR","Çuval Dolusu Sikke"}, 
			{"DE","Sack Mit Münzen"},
			{"FR","Sac De Pièces"}, 
			{"ES","Bolsa De Monedas"}, 
			{"RU","Сумка монет"}, 
			{"GR", "Τσάντα των κερμάτων"}, 
			{"IT", "Sacchetto Di Monete"},			
			{"AR", "فتح الآن!" },			
			{"CH", "解锁现在 ！" }	,
			{"ED", "Kantong Koin"},
			{"ML", "Beg Duit Syiling"},
			{"PO", "Saco De Moedas"}				
		};

		/// <summary>
		/// Largest coin pack name.
		/// </summary>
		public static string[,] COINS4 =
		{
			{"EN", "Treasure Chest"},
			{"TR","Hazine Sandığı"}, 
			{"DE","Schatzkiste"},
			{"FR","Coffre au Trésor"}, 
			{"ES","Cofre Del Tesoro"}, 
			{"RU","Сундук с сокровищами"}, 
			{"GR", "Μπαούλο θησαυρού"}, 
			{"IT", "Scrigno"},			
			{"AR", "فتح الآن!" },			
			{"CH", "解锁现在 ！" }	,
			{"ED", "Peti Harta Karun"},
			{"ML", "Dada Harta Yang"},
			{"PO", "Baú Do Tesouro"}		
		};
		/// <summary>
		/// Loading label; the PO row keeps a trailing space inside its string.
		/// </summary>
		public static string[,] LOADING =
		{
			{"EN", "Loading"},
			{"TR","Yükleniyor"}, 
			{"DE","Laden"},
			{"FR","Chargement"}, 
			{"ES","Cargando"}, 
			{"RU","Загрузка"}, 
			{"GR", "Φορτώνει"}, 
			{"IT", "Caricamento"},			
			{"AR", "فتح الآن!" },			
			{"CH", "解锁现在 ！" }	,
			{"ED", "Memuat"},
			{"ML", "Memuatkan"},
			{"PO", "Carregando "}		
		};
		/// <summary>
		/// Unlock notice; the ED and ML rows share the same text.
		/// </summary>
		public static string[,] NEWITMUNLoCK =
		{
			{"EN", "New item is unlocked!"},
			{"TR","Yeni öğe kilidi açıldı!"}, 
			{"DE","Neue Artikel entriegelt ist!"},
			{"FR","Nouvel élément est déverrouillé!"}, 
			{"ES","Nuevo tema está desbloqueado!"}, 
			{"RU","Новый пункт разблокирован!"}, 
			{"GR", "Νέο στοιχείο είναι ξεκλείδωτη!"}, 
			{"IT", "Nuova voce è sbloccato!"},			
			{"AR", "فتح الآن!" },			
			{"CH", "解锁现在 ！" }	,
			{"ED", "Item baru dibuka!"},
			{"ML", "Item baru dibuka!"},
			{"PO", "Novo item é desbloqueado!"}		
		}; 
		/// <summary>
		/// Short call to unlock an item right away.
		/// </summary>
		public static string[,] UNLOCKNOW =
		{
			{"EN", "Unlock now!"},
			{"TR","Şimdi aç!"}, 
			{"DE","Jetzt entsperren!"},
			{"FR","Débloquer!"}, 
			{"ES","Desbloquear"}, 
			{"RU","Открой сейчас!"}, 
			{"GR", "Ξεκλειδώσετε!"}, 
			{"IT", "Sbloccare ora!"},			
			{"AR", "فتح الآن!" },			
			{"CH", "解锁现在 ！" }	,
			{"ED", "Aktifkan!"},
			{"ML", "Buka!"},
			{"PO", "Abra agora!"}		
		}; 
		/// <summary>
		/// Prompt to choose a turret; only the EN and TR rows end with a full stop.
		/// </summary>
		public static string[,] SELECTTURRET =
		{
			{"EN", "Choose your turret."},
			{"TR","Taret seçin."}, 
			{"DE","Wählen Sie Ihre türmchen"},
			{"FR","Choisissez votre tourelle"}, 
			{"ES","Elija su torreta"}, 
			{"RU","Выберите вашу башню"}, 
			{"GR", "Επιλέξτε πυργίσκος σας"}, 
			{"IT", "Scegli il tuo torretta"},			
			{"AR", "اختيار البرج الخاص" },			
			{"CH", "选择你的炮塔" }	,
			{"ED", "Pilih menara Anda"},
			{"ML", "Pilih menara kecil anda"},
			{"PO", "Escolha a sua torre"}
		}; 
		/// <summary>
		/// Promotion heading shown when the player's level rises.
		/// </summary>
		public static string[,] LEVELUP =
		{
			{"EN", "Level Up"},
			{"TR","Seviyeniz Arttı"}, 
			{"DE","Stufe nach oben"},
			{"FR","Monter de niveau"}, 
			{"ES","Subir de nivel"}, 
			{"RU","Уровень вверх"}, 
			{"GR", "Επίπεδο μέχρι"}, 
			{"IT", "Salire di livello"},			
			{"AR", "المستوى الأعلى" },			
			{"CH", "水平Up"}	,
			{"ED", "Tingkat atas"},
			{"ML", "Aras"},
			{"PO", "Subir de nível"}
		};
		/// <summary>
		/// Bare word for level; used where a number follows rather than through a placeholder.
		/// </summary>
		public static string[,] LEVEL =
		{
			{"EN", "Level"},
			{"TR","Seviye"}, 
			{"DE","Ebene"},
			{"FR","Niveau"}, 
			{"ES","Nivel"}, 
			{"RU","Уровень"}, 
			{"GR", "Επίπεδο"}, 
			{"IT", "Livello"},			
			{"AR", "مستوى" },			
			{"CH", "水平"}	,
			{"ED", "Tingkat"},
			{"ML", "Tahap"},
			{"PO", "Nível"}
		};
		/// <summary>
		/// Loss heading at the end of a round.
		/// </summary>
		public static string[,] DEFEAT =
		{
			{"EN", "Defeat"},
			{"TR","Yenilgi"}, 
			{"DE","Niederlage"},
			{"FR","Défaite"}, 
			{"ES","Derrota"}, 
			{"RU","поражение"}, 
			{"GR", "ήττα"}, 
			{"IT", "Sconfitta"},			
			{"AR", "هزيمة" },			
			{"CH", "败"}	,
			{"ED", "Kekalahan"},
			{"ML", "Menewaskan"},
			{"PO", "Derrota"}
		};
		/// <summary>
		/// Win heading at the end of a round.
		/// </summary>
		public static string[,] VICTORY =
		{
			{"EN", "Victory"},
			{"TR","Zafer"}, 
			{"DE","Sieg"},
			{"FR","Victoire"}, 
			{"ES","Victoria"}, 
			{"RU","победа"}, 
			{"GR", "νίκη"}, 
			{"IT", "Vittoria"},			
			{"AR", "هزيمة" },			
			{"CH", "败"}	,
			{"ED", "Kemenangan"},
			{"ML", "Kemenangan"},
			{"PO", "Vitória"}
		};

		/// <summary>
		/// Level-complete heading, referenced by its exact name LVLCOMp.
		/// </summary>
		public static string[,] LVLCOMp =
		{
			{"EN", "Level completed"},
			{"TR","Bölüm tamamlandı"}, 
			{"DE","Ebene abgeschlossen"},
			{"FR","Niveau complété"}, 
			{"ES","Nivel completado"}, 
			{"RU","Уровень завершен"}, 
			{"GR", "Επίπεδο ολοκληρωθεί"}, 
			{"IT", "Livello completato"},			
			{"AR", "الانتهاء من المستوى" },			
			{"CH", "水平完成"}	,
			{"ED", "Tingkat diselesaikan"},
			{"ML", "Tahap siap"},
			{"PO", "Nível concluído"}
		};
		/// <summary>
		/// Sound toggle label.
		/// </summary>
		public static string[,] SOUND =
		{
			{"EN", "Sound"},
			{"TR","Ses"}, 
			{"DE","Klingen"},
			{"FR","Son"}, 
			{"ES","Sonar"}, 
			{"RU","звук"}, 
			{"GR", "ήχος"}, 
			{"IT", "Suono"},			
			{"AR", "صوت" },			
			{"CH", "声音"}	,
			{"ED", "Suara"},
			{"ML", "Bunyi"},
			{"PO", "Som"}
		};
		/// <summary>
		/// Music toggle label, next to SOUND in the same thirteen-row layout.
		/// </summary>
		public static string[,] MUSIC =
		{
			{"EN", "Music"},
			{"TR","Müzik"}, 
			{"DE","Musik"},
			{"FR","Musique"}, 
			{"ES","Música"}, 
			{"RU","музыка"}, 
			{"GR", "μουσική"}, 
			{"IT", "Musica"},			
			{"AR", "موسيقى" },			
			{"CH", "音乐"}	,
			{"ED", "Musik"},
			{"ML", "Muzik"},
			{"PO", "Música"}
		};
		
		/// <summary>
		/// Label for continuing a paused game.
		/// </summary>
		public static string[,] RESUME =
		{
			{"EN", "Resume"},
			{"TR","Devam et"}, 
			{"DE","Fortsetzen"},
			{"FR","Continuer"}, 
			{"ES","Continuar"}, 
			{"RU","Продолжить"}, 
			{"GR", "Συνεχίσει"}, 
			{"IT", "Continuare"},			
			{"AR", "مواصلة" },			
			{"CH", "继续"}	,
			{"ED", "Lanjutkan"},
			{"ML", "Terus"},
			{"PO", "Continuar"}
		};
		/// <summary>
		/// Restart label; the ED row uses the English word unchanged.
		/// </summary>
		public static string[,] RESTART =
		{
			{"EN", "Restart"},
			{"TR","Yeniden başlat"}, 
			{"DE","Neustart"},
			{"FR","Redémarrez"}, 
			{"ES","Reiniciar"}, 
			{"RU","Перезагрузка"}, 
			{"GR", "Επανεκκίνηση"}, 
			{"IT", "Riavviare"},			
			{"AR", "قم بإعادة تشغيل" },			
			{"CH", "重新启动"}	,
			{"ED", "Restart"},
			{"ML", "Mula semula"},
			{"PO", "Reiniciar"}
		};
		/// <summary>
		/// Exit label in the pause and end-of-level menus.
		/// </summary>
		public static string[,] EXIT =
		{
			{"EN", "Exit"},
			{"TR","Çık"}, 
			{"DE","Ausfahrt"},
			{"FR","Sortie"}, 
			{"ES","Salida"}, 
			{"RU","Выход"}, 
			{"GR", "Έξοδος"}, 
			{"IT", "Uscita"},			
			{"AR", "خروج" },			
			{"CH", "退出"}	,
			{"ED", "Keluar"},
			{"ML", "Jalan keluar"},
			{"PO", "Saída"}
		};
		/// <summary>
		/// Settings label.
		/// </summary>
		public static string[,] SETTINGS =
		{
			{"EN","Settings"},
			{"TR","Ayarlar"}, 
			{"DE","Einstellungen"},
			{"FR","Paramètres"}, 
			{"ES","Ajustes"}, 
			{"RU","настройки"}, 
			{"GR", "ρυθμίσεις"}, 
			{"IT", "Impostazioni"},			
			{"AR", "إعدادات" },			
			{"CH", "设置"}	,
			{"ED", "Pengaturan"},
			{"ML", "Seting"},
			{"PO", "Configurações"}
		};

		/// <summary>
		/// Label for the amount gained in a round.
		/// </summary>
		public static string[,] EARNED =
		{
			{"EN","Earned"},
			{"TR","Kazanılan"}, 
			{"DE","Erhalten"},
			{"FR","Gagnées"}, 
			{"ES","Ganadas"}, 
			{"RU","получать"}, 
			{"GR", "Αποκτήστε"}, 
			{"IT", "Hai Guadagnato"},			
			{"AR", "وفاز" },			
			{"CH", "赢得了"}	,
			{"ED", "Diterima"},
			{"ML", "Memenangkan"},
			{"PO", "Ganhou"}
		};
		/// <summary>
		/// Label for the overall amount; the CH row ends with a full-width full stop.
		/// </summary>
		public static string[,] TOTAL =
		{
			{"EN","Total"},
			{"TR","Toplam"}, 
			{"DE","Gesamt"},
			{"FR","Total"}, 
			{"ES","Total"}, 
			{"RU","весь"}, 
			{"GR", "Συνολικά"}, 
			{"IT", "Totale"},			
			{"AR", "المجموع" },			
			{"CH", "总额。"}	,
			{"ED", "Total"},
			{"ML", "Jumlah keseluruhan"},
			{"PO", "Total"}
		};

		/// <summary>
		/// Main-menu tanks label in capitals.
		/// </summary>
		public static string[,] TANKS =
		{
			{"EN","TANKS"},
			{"TR","TANKLAR"}, 
			{"DE","PANZER"},
			{"FR","CHARS"}, 
			{"ES","TANQUES"}, 
			{"RU","ТАНКИ"}, 
			{"GR", "ΔΕΞΑΜΕΝΉ"}, 
			{"IT", "SERBATOIO"},			
			{"AR", "مدرعة" },			
			{"CH", "坦克"}	,
			{"ED", "TANK"},
			{"ML", "KERETA KEBAL"},
			{"PO", "TANQUES"}
		};
		/// <summary>
		/// Main-menu play label in capitals.
		/// </summary>
		public static string[,] PLAY =
		{
			{"EN","PLAY"},
			{"TR","OYNA"}, 
			{"DE","SPELEN"},
			{"FR","JOUER"}, 
			{"ES","JUGAR"}, 
			{"RU","ИГРАТЬ"}, 
			{"GR", "ΠΑΙΧΝΊΔΙ"}, 
			{"IT", "GIOCARE"},			
			{"AR", "اللعب" },			
			{"CH", "玩"}	,
			{"ED", "BERMAIN"},
			{"ML", "MAIN"},
			{"PO", "JOGAR"}
		};
		/// <summary>
		/// Medals label; the CH row starts with a leading space.
		/// </summary>
		public static string[,] MEDALS =
		{
			{"EN","MEDALS"},
			{"TR","MADALYALAR"}, 
			{"DE","MEDAILLEN"},
			{"FR","MÉDAILLES"}, 
			{"ES","MEDALLAS"}, 
			{"RU","МЕДАЛИ"}, 
			{"GR", "ΜΕΤΆΛΛΙΑ"}, 
			{"IT", "MEDAGLIE"}, 			
			{"AR", "الميداليات" }, 			
			{"CH", " 从军纪念章。"},
			{"ED", "MEDALI"},
			{"ML", "PINGAT"},
			{"PO", "MEDALHAS"}
		};
		/// <summary>
		/// Service area label, the place that the hint texts send the player to for upgrades and
		/// purchases.
		/// </summary>
		public static string[,] SERVICEAREA =
		{
			{"EN","SERVICE AREA"},
			{"TR","SERVİS ALANI"}, 
			{"DE","SERVICE-BEREICH"},
			{"FR","ZONE DE SERVICE"}, 
			{"ES","ÁREA DE SERVICIO"}, 
			{"RU","СЛУЖБА ПОЛЕ"}, 
			{"GR", "ΥΠΗΡΕΣΊΑ ΤΟΜΈΑ"}, 
			{"IT", "AREA DI SERVIZIO"}, 			
			{"AR", "منطقة الخدمة" }, 			
			{"CH", "服务区"}	,
			{"ED", "DAERAH LAYANAN"},
			{"ML", "PERKHIDMATAN"},
			{"PO", "ÁREA DE SERVIÇO"}
		};			
		/// <summary>
		/// Turret category label in the shop.
		/// </summary>
		public static string[,] TURRETS =
		{
			{"EN","TURRETS"},
			{"TR","TARETLER"}, 
			{"DE","TÜRMCHEN"},
			{"FR","TOURELLES"}, 
			{"ES","TORRETAS"}, 
			{"RU","БАШЕНКИ"}, 
			{"GR", "ΠΥΡΓΊΣΚΟΥΣ"}, 
			{"IT", "TORRETTE"}, 			
			{"AR", "الأبراج" }, 			
			{"CH", "炮塔"},
			{"ED", "MENARA"},
			{"ML", "MENARA"},
			{"PO", "TORRES"}
		};
		/// <summary>
		/// Bomb category label in the shop.
		/// </summary>
		public static string[,] BOMBS =
		{
			{"EN","BOMBS"},
			{"TR","BOMBALAR"}, 
			{"DE","BOMBEN"},
			{"FR","BOMBES"}, 
			{"ES","BOMBAS"}, 
			{"RU","БОМБЫ"}, 
			{"GR", "ΒΌΜΒΕΣ"}, 
			{"IT", "BOMBE"}, 			
			{"AR", "قنابل" }, 			
			{"CH", "炸弹"},
			{"ED", "BOM"},
			{"ML", "BOM"},
			{"PO", "BOMBAS"}
		};
		/// <summary>
		/// Extras category label in the shop; several rows keep the English word.
		/// </summary>
		public static string[,] EXTRAS =
		{
			{"EN","EXTRAS"},
			{"TR","DİĞER"}, 
			{"DE","EXTRAS"},
			{"FR","EXTRAS"}, 
			{"ES","EXTRAS"}, 
			{"RU","ДОПОЛНИТЕЛЬНО"}, 
			{"GR", "ΈΞΤΡΑ"}, 
			{"IT", "EXTRAS"}, 			
			{"AR", "إضافات" },			
			{"CH", "临时演员"},
			{"ED", "EKSTRA"},
			{"ML", "TAMBAHAN"},
			{"PO", "EXTRAS"}
		};			
		/// <summary>
		/// Shop header; most rows join the two parts with an ampersand.
		/// </summary>
		public static string[,] SHOPTITLE =
		{
			{"EN","NEW ITEMS & UPGRADES"},
			{"TR","YENİ ÖĞELER VE YÜKSELTMELER"}, 
			{"DE","NEUE ELEMENTE & UPGRADES"},
			{"FR","NOUVEAUTÉS & MISES À NIVEAU"}, 
			{"ES","NUEVOS ARTÍCULOS & ACTUALIZACIONES"}, 
			{"RU","НОВЫЕ ЭЛЕМЕНТЫ & ОБНОВЛЕНИЯ"}, 
			{"GR", "ΝΈΑ ΣΤΟΙΧΕΊΑ & ΑΝΑΒΑΘΜΊΣΕΙΣ"}, 
			{"IT", "NUOVI ELEMENTI & AGGIORNAMENTI"}, 			
			{"AR", "العناصر الجديدة آند ترقيات" },			
			{"CH", "新项目 & 升级"}	,
			{"ED", "ITEM BARU & UPGRADE"}	,
			{"ML", "ITEM BARU & NAIK TARAF"}	,
			{"PO", "NOVOS ITENS & UPGRADES"}	
		};
		/// <summary>
		/// Tank speed label; VELO below holds the separate weapon velocity label.
		/// </summary>
		public static string[,] SPEED =
		{
			{"EN","Speed"},
			{"TR","Hız"}, 
			{"DE","Geschwindigkeit"},
			{"FR","Vitesse"}, 
			{"ES","Velocidad"}, 
			{"RU","Скорость"}, 
			{"GR", "Ταχύτητα"}, 
			{"IT", "Velocità"}, 			
			{"AR", "السرعة" }, 			
			{"CH", "速度"},
			{"ED", "Kecepatan"},
			{"ML", "Kelajuan"},
			{"PO", "Velocidade"}
		};
		/// <summary>
		/// Tank armor label; the FR and ED rows keep the English word.
		/// </summary>
		public static string[,] ARMOR =
		{
			{"EN","Armor"},
			{"TR","Zırh"}, 
			{"DE","Rüstung"},
			{"FR","Armor"}, 
			{"ES","Armadura"}, 
			{"RU","Броня"}, 
			{"GR", "Πανοπλία"}, 
			{"IT", "Armatura"}, 			
			{"AR", "درع" }, 			
			{"CH", "盔甲"},
			{"ED", "Armor"},
			{"ML", "Perisai"},
			{"PO", "Armadura"}
		};
		/// <summary>
		/// Label for improving an owned item.
		/// </summary>
		public static string[,] UPGRADE =
		{
			{"EN","Upgrade"},
			{"TR","Yükselt"}, 
			{"DE","Aufrüsten"},
			{"FR","Améliorer"}, 
			{"ES","Mejorar"}, 
			{"RU","Обновление"}, 
			{"GR", "Αναβάθμιση"}, 
			{"IT", "Aggiorna"}, 			
			{"AR", "ترقية" }, 			
			{"CH", "升级"},
			{"ED", "Meng-upgrade"},
			{"ML", "Naik taraf"},
			{"PO", "Atualização"}
		};
		/// <summary>
		/// Label for buying an item.
		/// </summary>
		public static string[,] BUY =
		{
			{"EN","Buy"},
			{"TR","Satın Al"}, 
			{"DE","Kaufen"},
			{"FR","Acheter"}, 
			{"ES","Comprar"}, 
			{"RU","покупать"}, 
			{"GR", "Αγορά"}, 
			{"IT", "Acquistare"},			
			{"AR", "شراء" },			
			{"CH", "买"}	,
			{"ED", "Beli"},
			{"ML", "Membeli"},
			{"PO", "Comprar"}
		};
		/// <summary>
		/// Upper-limit label, nearly unchanged across the Latin-script rows.
		/// </summary>
		public static string[,] MAX =
		{
			{"EN","MAX"},
			{"TR","MAX"}, 
			{"DE","MAX"},
			{"FR","MAX"}, 
			{"ES","MÁX"}, 
			{"RU","MAKC"}, 
			{"GR", "MAX"}, 
			{"IT", "MAX"}, 			
			{"AR", "الحد الأقصى" }, 			
			{"CH", "最大值"},
			{"ED", "MAX"},
			{"ML", "MAX"},
			{"PO", "MÁX"}
		};
		/// <summary>
		/// Label for buying ammunition.
		/// </summary>
		public static string[,] BUYAMMO =
		{
			{"EN","Buy Ammo"},
			{"TR","Mermi al"}, 
			{"DE","Munition kaufen"},
			{"FR","Munitions"}, 
			{"ES","Comprar balas"}, 
			{"RU","Купить боеприпасы"}, 
			{"GR", "Πυρομαχικά"}, 
			{"IT", "Munizioni"},			
			{"AR", "شراء الذخيرة" },			
			{"CH", "购买弹药"}	,
			{"ED", "Membeli amunisi"},
			{"ML", "Membeli peluru"},
			{"PO", "munição"}
		};

		/// <summary>
		/// Label for taking an item off.
		/// </summary>
		public static string[,] REMOVE =
		{
			{"EN","Remove"},
			{"TR","Kaldır"}, 
			{"DE","Entfernen"},
			{"FR","Supprimer"}, 
			{"ES","Quitar"}, 
			{"RU","Удалить"}, 
			{"GR", "Κατάργηση"}, 
			{"IT", "Rimuovere"},			
			{"AR", "إزالة" },			
			{"CH", "删除"}	,
			{"ED", "Hapus"},
			{"ML", "Alih Keluar"},
			{"PO", "Remover"}
		};
		/// <summary>
		/// Label for equipping an item; shares its stem with MSG_EQUIP, used for weapons and bombs.
		/// </summary>
		public static string[,] EQUIP =
		{
			{"EN","EQUIP"},
			{"TR","DONAN"}, 
			{"DE","LADEN"},
			{"FR","ARMER"}, 
			{"ES","ÀRMATE"}, 
			{"RU","вэять"}, 
			{"GR", "χρήση"}, 
			{"IT", "ARMA"},			
			{"AR", "تجهيز" },			
			{"CH", "装备"}	,
			{"ED", "MELENGKAPI"},
			{"ML", "DILENGKAPI"},
			{"PO", "EQUIPAR"}
		};
		/// <summary>
		/// Weapon projectile velocity label, kept apart from the tank SPEED table even where the
		/// words match.
		/// </summary>
		public static string[,] VELO =
		{
			{"EN","Velocity"},
			{"TR","Hız"}, 
			{"DE","Geschwindigkeit"},
			{"FR","Vélocité"}, 
			{"ES","Velocidad"}, 
			{"RU","скорость"}, 
			{"GR", "Ταχύτητα"}, 
			{"IT", "Velocità"}, 			
			{"AR", "السرعة" }, 			
			{"CH", "速度"},
			{"ED", "Kecepatan"},
			{"ML", "Halaju"},
			{"PO", "Velocidade"}
		};

		/// <summary>
		/// Weapon fire rate label.
		/// </summary>
		public static string[,] FIRERATE =
		{
			{"EN","Fire Rate"},
			{"TR","Ateş etme hızı"}, 
			{"DE","Feuer-Rate"},
			{"FR","Cadence"}, 
			{"ES","Índice del fuego"}, 
			{"RU","Скорость стрельбы"}, 
			{"GR", "Ισοτιμία του πυρός"}, 
			{"IT", "Tasso di fuoco"}, 			
			{"AR", "معدل الحرائق" },			
			{"CH", "火率"}	,
			{"ED", "Tingkat api"},
			{"ML", "Kadar kebakaran"},
			{"PO", "Taxa de incêndio"}
		};
		/// <summary>
		/// Weapon magazine capacity label; the EN and TR rows abbreviate it.
		/// </summary>
		public static string[,] MAGAZ =
		{
			{"EN","Magazine Cap."},
			{"TR","Şarjör Kap."}, 
			{"DE","Magazinkapazität"},
			{"FR","Capacité du chargeur"}, 
			{"ES","Capacidad del cargador"}, 
			{"RU","Емкость магазина"}, 
			{"GR", "Χωρητικότητα γεμιστήρα"}, 
			{"IT", "Capacità del caricatore"},			
			{"AR", "مجلة القدرات" },			
			{"CH", "弹匣容量"}	,
			{"ED", "Kapasitas Magazine"},
			{"ML", "Kapasiti majalah"},
			{"PO", "Capacidade do compartimento"}
		};
		/// <summary>
		/// Weapon reload speed label.
		/// </summary>
		public static string[,] RELOADR  =
		{
			{"EN","Reload Speed"},
			{"TR","Şarjör Değiştirme Hızı"}, 
			{"DE","Neu laden Geschwindigkeit"},
			{"FR","Vitesse de rechargement"}, 
			{"ES","Recargar velocidad"}, 
			{"RU","Скорость перезарядки"}, 
			{"GR", "Ταχύτητα Ανανέωση"}, 
			{"IT", "Ricarica Velocità"}, 			
			{"AR", "سرعة تحديث" },			
			{"CH", "重新加载速度"}	,
			{"ED", "Kecepatan reload"},
			{"ML", "Tambah kelajuan"},
			{"PO", "Velocidade de recarga"}
		};
		
		/// <summary>
		/// Dynamite bomb name, first of the bomb tables.
		/// </summary>
		public static string[,] DYNAMITE  =
		{
			{"EN","Dynamite"},
			{"TR","Dinamit"}, 
			{"DE","Dynamite"},
			{"FR","Dynamiitti"}, 
			{"ES","Dinamita"}, 
			{"RU","Динамит"}, 
			{"GR", "Δυναμίτη"}, 
			{"IT", "Dinamite"}, 			
			{"AR", "الديناميت" }, 			
			{"CH", "炸药"},
			{"ED", "Dinamit"},
			{"ML", "Dinamit"},
			{"PO", "Dinamite"}
		};	
		
		/// <summary>
		/// Molotov bomb name; the EN, IT and ML rows share one spelling.
		/// </summary>
		public static string[,] MOLOTOV  =
		{
			{"EN","Molotov Coctail"},
			{"TR","Molotof Kokteyli"}, 
			{"DE","Molotowcocktail"},
			{"FR","Cocktail Molotov"}, 
			{"ES","Cóctel Molotov"}, 
			{"RU","Коктейль Молотова"}, 
			{"GR", "Κοκτέιλ μολότωφ"}, 
			{"IT", "Molotov Coctail"}, 			
			{"AR", "الديناميت" }, 			
			{"CH", "炸药"},
			{"ED", "Konfrensi Molotov"},
			{"ML", "Molotov Coctail"},
			{"PO", "Coquetel Molotov"}
		};	
		
		/// <summary>
		/// Fire ball bomb name.
		/// </summary>
		public static string[,] FIREBALL  =
		{
			{"EN","Fire Ball"},
			{"TR","Ateş Topu"}, 
			{"DE","Feuerball"},
			{"FR","Boule de feu"}, 
			{"ES","Bola de fuego"}, 
			{"RU","Огненный шар"}, 
			{"GR", "Πυρκαγιά μπάλα"}, 
			{"IT", "Palla di fuoco"}, 			
			{"AR", "الديناميت" }, 			
			{"CH", "炸药"},
			{"ED", "Bola api"},
			{"ML", "Bola api"},
			{"PO", "Bola de fogo"}
		};	
		
		/// <summary>
		/// Missile bomb name.
		/// </summary>
		public static string[,] MISSILE  =
		{
			{"EN","Missile"},
			{"TR","Füze"}, 
			{"DE","Rakete"},
			{"FR","Missile"}, 
			{"ES","Misil"}, 
			{"RU","Ракета"}, 
			{"GR", "Πυραύλων"}, 
			{"IT", "Missile"}, 			
			{"AR", "صاروخ" }, 			
			{"CH", "红外线寻的导弹"},
			{"ED", "Rudal"},
			{"ML", "Peluru berpandu"},
			{"PO", "Míssil"}
		};			
		
		/// <summary>
		/// Carpet bombing name.
		/// </summary>
		public static string[,] CARPETBOMB  =
		{
			{"EN","Carpet Bombing"},
			{"TR","Halı Bombardımanı"}, 
			{"DE","Teppich Bombardierung"},
			{"FR","Tapis de bombes"}, 
			{"ES","Bombardeo"}, 
			{"RU","Ковровые бомбардировки"}, 
			{"GR", "Βομβαρδίζοντας χαλί"}, 
			{"IT", "Bombardamento a tappeto"}, 			
			{"AR", "السجاد تفجير" }, 			
			{"CH", "地毯式轰炸"},
			{"ED", "Bom karpet"},
			{"ML", "Pengeboman permaidani"},
			{"PO", "Bombardeamento"}
		};			
		
		/// <summary>
		/// Nuclear bomb name. Row 12 holds the Portuguese text, so a lookup by GetLangIndex row
		/// reaches it without reading column 0.
		/// </summary>
		public static string[,] NUKE  =
		{
			{"EN","Nuke"},
			{"TR","Atom Bombası"}, 
			{"DE","Atombombe"},
			{"FR","Bombe nucléaire"}, 
			{"ES","Bomba nuclear"}, 
			{"RU","Ядерная бомба"}, 
			{"GR", "Πυρηνική βόμβα"}, 
			{"IT", "Bomba nucleare"}, 			
			{"AR", "القنبلة النووية" }, 			
			{"CH", "核炸弹"},
			{"ED", "Bom nuklir"},
			{"ML", "Bom nuklear"},
			{"PO,", "Bomba nuclear"}
		};			
		
		/// <summary>
		/// Frozen ball extra name, first of the extras tables.
		/// </summary>
		public static string[,] FROZEN  =
		{
			{"EN","Frozen Ball"},
			{"TR","Buz Topu"}, 
			{"DE","Gefrorene Kugel"},
			{"FR","Boule congelé"}, 
			{"ES","Bola de helado"}, 
			{"RU","Замороженный шар"}, 
			{"GR", "Κατεψυγμένα μπάλα"}, 
			{"IT", "Palla congelata"}, 			
			{"AR", "الكرة المجمدة" }, 			
			{"CH", "冷冻的球"},
			{"ED", "Bola beku"},
			{"ML", "Bola beku"},
			{"PO", "Bola congelada"}
		};			
		
		/// <summary>
		/// Mines extra name.
		/// </summary>
		public static string[,] MINE  =
		{
			{"EN","Mines"},
			{"TR","Mayınlar"}, 
			{"DE","Minen"},
			{"FR","Mines"}, 
			{"ES","Minas"}, 
			{"RU","Мины"}, 
			{"GR", "Ορυχεία"}, 
			{"IT", "Miniere"}, 			
			{"AR", "الألغام" }, 			
			{"CH", "地雷"},
			{"ED", "Tambang"},
			{"ML", "Periuk api"},
			{"PO", "Minas"}
		};			
		
		/// <summary>
		/// Double power extra name; the ED and ML rows keep the English words.
		/// </summary>
		public static string[,] DBLPWR  =
		{
			{"EN","Double Power"},
			{"TR","Çifte Güç"}, 
			{"DE","Doppelstrom"},
			{"FR","Double Puissance"}, 
			{"ES","Doble Potencia"}, 
			{"RU","Двухместный питания"}, 
			{"GR", "διπλή δύναμη"}, 
			{"IT", "Doppia Alimentazione"}, 			
			{"AR", "الحفر" }, 			
			{"CH", "条播"},
			{"ED", "Double Power"},
			{"ML", "Double Power"},
			{"PO", "Duplo Poder"}
		};
		
		/// <summary>
		/// Shield extra name.
		/// </summary>
		public static string[,] SHIELD =
		{
			{"EN","Shield"},
			{"TR","Kalkan"}, 
			{"DE","Schild"},
			{"FR","Bouclier"}, 
			{"ES","Escudo"}, 
			{"RU","Щит"}, 
			{"GR", "Ασπίδα"}, 
			{"IT", "Scudo"}, 			
			{"AR", "الحفر" }, 			
			{"CH", "条播"},
			{"ED", "Perisai"},
			{"ML", "Perisai"},
			{"PO", "Escudo"}
		};			
		
		/// <summary>
		/// Drill extra name.
		/// </summary>
		public static string[,] DRILL  =
		{
			{"EN","Drill"},
			{"TR","Matkap"}, 
			{"DE","Drill-Kugel"},
			{"FR","Balle de forage"}, 
			{"ES","Taladro bala"}, 
			{"RU","Дрель пуля"}, 
			{"GR", "Τρυπάνι σφαίρα"}, 
			{"IT", "Trapano Bullet"}, 			
			{"AR", "الحفر" }, 			
			{"CH", "条播"},
			{"ED", "Bor"},
			{"ML", "Gerudi"},
			{"PO", "Broca"}
		};			
		
		/// <summary>
		/// Watchdog extra name; the ED, ML and PO rows continue the same layout.
		/// </summary>
		public static string[,] DOG =
		{
			{"EN","Watchdog"},
			{"TR","Bekçi Köpeği"}, 
			{"DE","Wachhund"},
			{"FR","Chien de garde"}, 
			{"ES","Perro guardián"}, 
			{"RU","Сторожевой таймер"}, 
			{"GR", "Φύλακα"}, 
			{"IT", "Cane da guardia"}, 			
			{"AR", "الوكالة الدولية للطاقة" }, 			
			{"CH", "看门狗"}	,
			{"ED", "Pengawas"}	,
			{"ML", "Pemerhati"}	,
			{"PO", "Cão de guarda"}				
		};

		/// <summary>
		/// Maps a language code to its table row by testing the codes in row order and returning at
		/// the first match; an unmatched code returns 0, the EN row. Every code in LangCodes has a
		/// branch here, so each listed language reaches its own row.
		/// </summary>
		public static int GetLangIndex(string pLang)
		{
			// string == compares ordinally and with case, so "en" or " EN" matches no branch and
			// falls through to 0. A null argument fails every test the same way.
			if (pLang == "EN")
				return 0;
			if (pLang == "TR")
				return 1;
			if (pLang == "DE")
				return 2;
			if (pLang == "FR")
				return 3;
			if (pLang == "ES")
				return 4;
			if (pLang == "RU")
				return 5;
			if (pLang == "GR")
				return 6;
			if (pLang == "IT")
				return 7;
			// AR and CH get rows 8 and 9 although Langs and LangCodes do not list them, so only a
			// caller passing these codes directly reaches those rows.
			if (pLang == "AR")
				return 8;
			if (pLang == "CH")
				return 9;
			if (pLang == "ED")
				return 10;
			if (pLang == "ML")
				return 11;
			// PO is the last row, index 12, the highest value returned; with thirteen rows, every
			// index this method returns is within bounds for the two-column tables and STAGENAMES.
			if (pLang == "PO")
				return 12;
			//DEFAULT RETURN
			return 0; 
		}		 
	}
}
