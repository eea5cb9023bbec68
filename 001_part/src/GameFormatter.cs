using System.IO;
using System.Text;

namespace Robomodo.Util
{
    /// <summary>
    /// Writes and reads the string that game data is kept in: its UTF-8 bytes after their length,
    /// seven bits to a byte, as BinaryWriter writes a string.
    /// </summary>
    public class GameFormatter
    {
        public void Serialize(Stream stream, object graph)
        {
            BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true);
            writer.Write((string) graph);
            writer.Flush();
        }

        public object Deserialize(Stream stream)
        {
            return new BinaryReader(stream, Encoding.UTF8, true).ReadString();
        }
    }
}
