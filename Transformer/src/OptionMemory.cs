/*
 * Holds the game's option settings in static fields and moves them to and from the file
 * Content/xml/options.xml. ReadXmlData parses that file, then calls ReadMissionhead, which takes
 * the colour count, name and comment from a MissionSet built from the stored set number. It then
 * calls ChooseLayout, which turns that colour count into board width, height, chip count and a
 * memory cap. WriteXmlData saves the settings back under the same element names that ReadXmlData
 * matches. Player names and AI flags sit in arrays of maxPlayer entries, which the name accessors
 * guard by index.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;


namespace Transformer
{
    static class OptionMemory
    {
        /// <summary>
        /// Set through NumberPlayers, which takes only values below maxPlayer, or directly by
        /// ReadXmlData, which skips that limit.
        /// </summary>
        private static int numberPlayers;	///< Anzahl der Spieler
        private const int maxMissionDesign = 2;	///< Maximale Anzahl an Missionsdesigns
        /// <summary>
        /// Length of namePlayer and PlayerAI and the upper bound for player indices; with 3, the
        /// valid indices are 0 to 2.
        /// </summary>
        private const int maxPlayer = 3;	///< Maximale Anzahl von Spielern
        private const int maxCleverness = 3;	///< Maximale Cleverness
        private const int maxMissionSet = 1;	///< Maximale Anzahl an Missionen
        private static string[] namePlayer;	///< Namen der Spieler
        /// <summary>
        /// Last MissionSet built by ReadMissionhead, so the colour count, name and comment all come
        /// from one loaded set.
        /// </summary>
        private static MissionSet missionHead;	///< Token für das missionHead-Element

        public static bool[] PlayerAI;	///< Welcher Spieler wird von der KI gelenkt
        public static int Width;	///< Anzahl der Felder in X richtung
        public static int Height;	///< Anzahl der Felder in Y richtung
        public static int ChipComplement;	///< Anzahl der Spielchips in der Mission

        public static int Winner;
        public static int Second;
        public static int Third;
        public static int Fourth;
        public static int WinnerPoints;
        public static int SecondPoints;
        public static int ThirdPoints;
        public static int FourthPoints;

        public static int MemoryAmount	;
        public static int Cleverness;
        public static int Obliviousness;

        public static int MissionSet;	///< Missionsset der aktuellen Mission
        /// <summary>
        /// MaxDesignColor is filled only by DesignColors. MaxColor and MaxMemoryAmount are set by
        /// ReadMissionhead and ChooseLayout and decide the board size.
        /// </summary>
        public static int MissionDesign	,	///< Missionsdesign der aktuellen Mission
            MaxDesignColor	,	///< Maximale Anzahl an Farben des Missionsdesigns
            MaxColor,	///< Anzahl der Farben der aktuellen Mission
             MaxMemoryAmount	,
            AIWaitingTime;

        public static string MissionName;	///< Name der Mission
        public static string MissionComment;	///< Kommentar zur Mission
        public static string sDatei;


        public static bool CreditsShown;
        public static bool MainMenuState;


        /// <summary>
        /// Runs before any member is used, so both arrays exist with maxPlayer entries and
        /// AIWaitingTime starts at 400 before any file is read.
        /// </summary>
        static OptionMemory()
        {
            AIWaitingTime = 400;

            sDatei = "\n";
            if (namePlayer == null)
            {
                namePlayer = new string[maxPlayer];
            }

            if (PlayerAI == null)
            {
                PlayerAI = new bool[maxPlayer];
            }
        }

        #region ---  NumberPlayers  ---
        public static int NumberPlayers
        {
            get
            {
                return numberPlayers;
            }
            set
            {
                // Values of maxPlayer or more are dropped without notice and the old count stays;
                // setting 5 keeps whatever was stored before.
                if (value < maxPlayer)
                {
                    numberPlayers = value;
                }
            }
        }
        #endregion

        #region ---  MaxPlayer  ---
        public static int MaxPlayer
        {
            get
            {
                return maxPlayer;
            }
        }
        #endregion

        #region ---  MaxMissionDesign  ---
        public static int MaxMissionDesign
        {
            get
            {
                return maxMissionDesign;
            }
        }
        #endregion

        #region ---  MaxCleverness  ---
        public static int MaxCleverness
        {
            get
            {
                return maxCleverness;
            }
        }
        #endregion

        #region ---  MaxMissionSet  ---
        public static int MaxMissionSet
        {
            get
            {
                return maxMissionSet;
            }
        }
        #endregion

        #region ---  SetPlayerName  ---
        /// <param> name = "playerNumber" : the player who's name changes </param>
        /// <param> name = "playerName" : the new name of the player </param>
        public static bool SetPlayerName(int playerNumber, string playerName)
        {
            // An index is accepted only if it is not above the current player count and fits the
            // array. With 2 players, index 2 is written, while index 3 is refused and false is
            // returned.
            if (playerNumber <= numberPlayers && playerNumber < maxPlayer)
            {
                namePlayer[playerNumber] = playerName;
                return true;
            }
            return false;
        }
        #endregion

        #region ---  DesignColors  ---
        /// <summary>
        /// Maps MissionDesign to the colour count of that design: 1 gives 6, 2 and 4 give 9, 3
        /// gives 8, and any other value, 0 included, gives 1.
        /// </summary>
        public static void DesignColors()
        {
            switch (MissionDesign)
            {
                case 1:
                    MaxDesignColor = 6;
                    break;
                case 2:
                    MaxDesignColor = 9;
                    break;
                case 3:
                    MaxDesignColor = 8;
                    break;
                case 4:
                    MaxDesignColor = 9;
                    break;
                default:
                    MaxDesignColor = 1;
                    break;
            }
        }
        #endregion

        #region ---  GetPlayerName  ---
        /// <param> name = "playerNumber" : the player, who's name is requiered </param>
        public static string	GetPlayerName	(int playerNumber)
        {
            // Uses the same bounds as SetPlayerName; an index outside them gets an empty string
            // instead of a name.
            if (playerNumber <= numberPlayers && playerNumber < maxPlayer)
            {
                return namePlayer[playerNumber];
            }

            return "";
        }
        #endregion

        #region ---  ReadXmlData  ---
        /// <summary>
        /// reads the xml data from the file and put it in the variables
        /// </summary>
        public static bool ReadXmlData()
        {
            // The method returns only true; problems with the file or its contents come up as
            // exceptions from the XML reader, not as a false result.
            XmlReaderSettings settings = new XmlReaderSettings();

            XmlReader reader = XmlReader.Create("Content/xml/options.xml", settings);
            reader.MoveToContent();

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Only elements in the namespace Data are used. WriteXmlData declares that
                    // namespace on the Options root, and the child elements it writes without a
                    // prefix fall under it.
                    if (reader.NamespaceURI == "Data")
                    {
                        int playerNumber = 0;
                        switch (reader.Name)
                        {
                            case "NumberPlayers":
                                // The value goes straight into the field, so a count of maxPlayer
                                // or more is kept here; the check after the loop only raises 0 to
                                // 1.
                                numberPlayers = reader.ReadElementContentAsInt("NumberPlayers", "Data");
                                break;
                            case "MissionDesign":
                                MissionDesign = reader.ReadElementContentAsInt("MissionDesign", "Data");
                                break;
                            case "MissionSet":
                                MissionSet = reader.ReadElementContentAsInt("MissionSet", "Data");
                                break;
                            case "MemoryAmount":
                                MemoryAmount = reader.ReadElementContentAsInt("MemoryAmount", "Data");
                                break;
                            case "Cleverness":
                                Cleverness = reader.ReadElementContentAsInt("Cleverness", "Data");
                                break;
                            case "Obliviousness":
                                Obliviousness = reader.ReadElementContentAsInt("Obliviousness", "Data");
                                break;
                            case "MaxColor":
                                // This value does not last: after the loop, ReadMissionhead
                                // overwrites MaxColor with the mission set's colour count.
                                MaxColor = reader.ReadElementContentAsInt("MaxColor", "Data");
                                break;
                            case "Player1":
                                namePlayer[1] = reader.ReadElementContentAsString("Player1", "Data");
                                break;
                            case "AI1":
                                // Only the exact text False gives false; True, an empty element or
                                // any other text gives true. WriteXmlData writes bool.ToString,
                                // which is True or False.
                                PlayerAI[1] = 	reader.ReadElementContentAsString("AI1", "Data") == "False" ?
                                   false :   true;
                                break;
                            case "Player2":
                                playerNumber = 2;
                                namePlayer[playerNumber] = reader.ReadElementContentAsString("Player2", "Data");
                                break;
                            case "AI2":
                                playerNumber = 2;
                                PlayerAI[playerNumber] = 	reader.ReadElementContentAsString("AI2", "Data") == "False" ?
                                   false :   true;
                                break;
                            case "Player3":
                                playerNumber = 0;
                                namePlayer[playerNumber] = reader.ReadElementContentAsString("Player3", "Data");
                                break;
                            case "AI3":
                                playerNumber = 0;
                                PlayerAI[playerNumber] = 	reader.ReadElementContentAsString("AI3", "Data") == "False" ?
                                   false :   true;
                                break;
                            case "Player4":
                                playerNumber = 0;
                                namePlayer[playerNumber] = reader.ReadElementContentAsString("Player4", "Data");
                                break;
                            case "AI4":
                                playerNumber = 0;
                                PlayerAI[playerNumber] = 	reader.ReadElementContentAsString("AI4", "Data") == "False" ?
                                   false :   true;
                                break;
                        }
                    }
                }
            }

            // The reader is closed before the next steps, and their order matters: ReadMissionhead
            // sets MaxColor, and ChooseLayout reads it to size the board and cap MemoryAmount.
            reader.Close();
            ReadMissionhead();
            ChooseLayout();

            // choose the default design, if none is set
	        if( MissionDesign == 0 )
	        {
	            MissionDesign++;
	        }

            // to be sure, it is at least one player
	        if( numberPlayers == 0 )
	        {
	            numberPlayers++;
	        }

            return true;
        }
        #endregion

        #region ---  WriteXmlData  ---
        /// <summary>
        /// writes down the xml-file with the option-data
        /// </summary>
        public static bool WriteXmlData()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = System.Text.Encoding.UTF8;
            settings.Indent = true;
            settings.NewLineHandling = NewLineHandling.Replace;

            // Creates the file at the same relative path the reader uses and overwrites it on each
            // call, with UTF-8, indented output.
            XmlWriter writer = XmlWriter.Create("Content/xml/options.xml", settings);

            // The declaration is written with standalone set to yes, followed by a comment holding
            // the current date and time.
            writer.WriteStartDocument(true);
            writer.WriteComment("Last canged " +  DateTime.Now.ToShortDateString() + " " +
                            DateTime.Now.ToShortTimeString());

            // The root Options element carries the Data namespace that ReadXmlData filters on.
            writer.WriteStartElement("Options", "Data");

                writer.WriteStartElement("NumberPlayers");
                writer.WriteString(numberPlayers.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("MissionDesign");
                writer.WriteString(MissionDesign.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("MissionSet");
                writer.WriteString(MissionSet.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("MemoryAmount");
                writer.WriteString(MemoryAmount.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("Cleverness");
                writer.WriteString(Cleverness.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("Obliviousness");
                writer.WriteString(Obliviousness.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("MaxColor");
                writer.WriteString(MaxColor.ToString());
                writer.WriteEndElement();

            // Slot 0 is never written; the loop covers indices 1 to maxPlayer-1, so with maxPlayer
            // 3 it writes Player1, AI1, Player2 and AI2.
            for (int j = 1; j < maxPlayer; j++)
            {
                writer.WriteStartElement("Player" + j.ToString());
                    // A null or empty name is replaced by a default such as Player 2 and stored
                    // back in namePlayer, so saving also changes what GetPlayerName returns.
                    namePlayer[j] = string.IsNullOrEmpty(namePlayer[j]) ? "Player " + j.ToString() : namePlayer[j];
                    writer.WriteString(namePlayer[j]);
                writer.WriteEndElement();

                writer.WriteStartElement("AI" + j.ToString());
                writer.WriteString(PlayerAI[j].ToString());
                writer.WriteEndElement();
            }

            writer.WriteEndDocument();
            writer.Close();

            return true;
        }
        #endregion

        #region ---  ReadMissionhead  ---
        /// <summary>
        /// reads the xml data from the missionset-file and put it in the objects
        /// </summary>
        public static void ReadMissionhead()
        {
            // The mission set is built from 0 and the current set number. Its colour count
            // replaces MaxColor, and its name and comment replace MissionName and MissionComment.
            missionHead = new MissionSet(0, MissionSet);
            MaxColor = missionHead.MissionColors;
            MissionName = missionHead.MissionName;
            MissionComment = missionHead.MissionComment;
        }
        #endregion

        #region ---  ChooseLayout  ---
        /// <summary>
        /// constructs the variables for the layout
        /// </summary>
        public static void ChooseLayout()
        {
            // Each colour count from 5 to 9 has a fixed board; for 7 colours it is 6 by 4 with 21
            // chips and a memory cap of 14. Any other count leaves Width, Height, ChipComplement
            // and MaxMemoryAmount at their earlier values.
            switch (MaxColor)
            {
                case 5:
                    Width = 4;
                    Height = 3;
                    ChipComplement = 10;
                    MaxMemoryAmount = 6;
                    break;
                case 6:
                    Width = 5;
                    Height = 3;
                    ChipComplement = 15;
                    MaxMemoryAmount = 9;
                    break;
                case 7:
                    Width = 6;
                    Height = 4;
                    ChipComplement = 21;
                    MaxMemoryAmount = 14;
                    break;
                case 8:
                    Width = 7;
                    Height = 4;
                    ChipComplement = 28;
                    MaxMemoryAmount = 20;
                    break;
                case 9:
                    Width = 6;
                    Height = 6;
                    ChipComplement = 36;
                    MaxMemoryAmount = 27;
                    break;
            }
            // Clamps the stored memory amount to the cap of the chosen layout: with 7 colours a
            // MemoryAmount of 20 becomes 14, while 10 stays unchanged.
            if (MemoryAmount > MaxMemoryAmount)
            {
                MemoryAmount = MaxMemoryAmount;
            }
        }
        #endregion
    }
}
