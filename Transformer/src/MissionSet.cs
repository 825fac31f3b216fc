/*
 * Loads one mission set from Content/xml/missionset<n>.xml and steps through its missions.
 * Elements in the "Ident" namespace give the name, the comment, the mission count (Complement) and
 * the number of colours. Elements Color0, Color1 and so on, in the namespace named by the mission
 * number, give per-colour amounts that are stored and summed. The mission counter is static, so
 * NextMission and ResetMission work on one position shared by every instance.
 */
using System.Xml;

namespace Transformer
{
    class MissionSet
    {
        private string missionNumber;
        private string missionSetNumber;
        private int missionComplement; 
        private int missionColors; 
        private string missionName;
        private string missionComment;
        private int colorSum = 0;
        private int[] color;

        private static int currentMission = 0;

        public int MissionComplement
        {
            get { return missionComplement; }
        }

        public int MissionColors
        {
            get { return missionColors; }
        }

        public string MissionName
        {
            get { return missionName; }
        }

        public string MissionComment
        {
            get { return missionComment; }
        }

        public int ColorSum
        {
            get { return colorSum; }
        }

        public int[] Color
        {
            get { return color; }
            set { color = value; }
        }

        public MissionSet(int missionNumber, int missionSetNumber)
        {
            this.missionNumber = missionNumber.ToString();
            this.missionSetNumber = missionSetNumber.ToString();

            XmlReaderSettings settings = new XmlReaderSettings();

            settings.ProhibitDtd = false;
            settings.XmlResolver = null;

            XmlReader reader = XmlReader.Create("Content/xml/missionset" + this.missionSetNumber + ".xml", settings);

            reader.MoveToContent();

            int i = 0;

            // Default of eight colours, kept when the file has no Colors element.
            missionColors = 8;

            color = new int[missionColors];

            while (reader.Read())
            {
                // Colour amounts are read strictly in order, since only the element named Color
                // plus the current index matches. A gap such as Color0 followed by Color2 stops
                // any further amounts from being read, and at most missionColors amounts are
                // stored.
                if (reader.NodeType == XmlNodeType.Element && reader.NamespaceURI == this.missionNumber && reader.Name == "Color" + i && i < missionColors)
                {
                    color[i] = reader.ReadElementContentAsInt("Color" + i, this.missionNumber);
                    colorSum += color[i];
                    i++;
                }
                
                if (reader.NodeType == XmlNodeType.Element && reader.NamespaceURI == "Ident")
                {
                    switch (reader.Name)
                    {
                        case "Name":
                            missionName = reader.ReadElementContentAsString("Name", "Ident");
                            break;
                        case "Comment":
                            missionComment = reader.ReadElementContentAsString("Comment", "Ident");
                            break;
                        case "Complement":
                            missionComplement = reader.ReadElementContentAsInt("Complement", "Ident");
                            break;
                        case "Colors":
                            missionColors = reader.ReadElementContentAsInt("Colors", "Ident");
                            // A fresh zeroed array of the declared length replaces the old one and
                            // also becomes the limit for later Color elements.
                            color = new int[missionColors];
                            break;
                    }
                }
            }
            reader.Close();
        }

        public int NextMission()
        {
            // Example with Complement 3: successive calls return 1, 2, 3 and then 0. They keep
            // returning 0 until ResetMission, because the counter goes on rising.
            currentMission++;

            if (currentMission > missionComplement)
            {
                return 0;
            }

            return currentMission;
        }

        public void ResetMission()
        {
            currentMission = 0;
        }
    }
}
