/*
 * Builds a fixed table of 21 mission design slots, each with a name and a design value, and saves
 * it as mdc.xml in the working directory with XNA's IntermediateSerializer, or loads such a table
 * back. ReadDesignContent returns a newly deserialized instance rather than filling in this one.
 */
using System;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Intermediate;
using System.Xml;
using System.IO;

namespace Transformer
{
    [Serializable]
    internal class MissionDesignContent
    {
        
        public string[] Names = new string[21];
        public int[] Designs = new int[21];
        public int MaxDesign;


        public void WriteDesignContent()
        {
            // Four matches the named slots 1 to 4 set below; slot 0 and slots 5 to 20 keep
            // placeholder names.
            MaxDesign = 4;
            
            for (int i = 0; i < 21; i++)
            {
                Names[i] = i.ToString() + " not used"; 
            }
            Names[1] = "Child";
            Names[2] = "Limer";
            Names[3] = "Tiler";
            Names[4] = "Joiner";


            string file = "mdc.xml";

            for (int i = 0; i < 21; i++)
            {
                Designs[i] = 1;
            }
            Designs[1] = 6;
            Designs[2] = 6;
            Designs[3] = 6;
            Designs[4] = 9;
           
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(file, settings))
            {
                IntermediateSerializer.Serialize(writer, this, null);
            }
        }

        public MissionDesignContent ReadDesignContent()
        {
            string file = "mdc.xml";
            try
            {
                using (XmlReader reader = XmlReader.Create(file))
                {
                    return IntermediateSerializer.Deserialize<MissionDesignContent>(reader, null);
                }
            }
            catch
            {
                // Any open or parse failure lands here; the returned object is fresh, so its Names
                // hold nulls and its Designs zeros, not the placeholders that WriteDesignContent
                // sets.
                MaxDesign = 0;
                return new MissionDesignContent();
            }
        }
    }
}
