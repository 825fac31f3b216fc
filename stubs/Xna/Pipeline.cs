/*
 * Stand-in for the XNA Framework 3.1 intermediate serializer, which the game uses to write and read
 * its design table. The work is handed on to .NET's DataContractSerializer, which handles an
 * internal [Serializable] class and its fields.
 */
using System.Runtime.Serialization;
using System.Xml;

namespace Microsoft.Xna.Framework.Content.Pipeline.Serialization.Intermediate
{
    public static class IntermediateSerializer
    {
        public static void Serialize(XmlWriter output, object value, string referenceRelocationPath)
        {
            new DataContractSerializer(value.GetType()).WriteObject(output, value);
        }

        public static T Deserialize<T>(XmlReader input, string referenceRelocationPath)
        {
            return (T)new DataContractSerializer(typeof(T)).ReadObject(input);
        }
    }
}

// The game imports these namespaces without using a type of theirs.
namespace Microsoft.Xna.Framework.Content.Pipeline { internal class NamespacePlaceholder { } }
namespace Microsoft.Xna.Framework.Net { internal class NamespacePlaceholder { } }
namespace Microsoft.Xna.Framework.Media { internal class NamespacePlaceholder { } }
