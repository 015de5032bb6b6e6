using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Automation;
using Xunit;

namespace AutomationTests
{
    public class IdentifierTests
    {
        [Fact]
        public void OneInstancePerNameAlsoAfterSerialization()
        {
            // Registering an existing name returns the instance already registered.
            Assert.Same(LogicalElement.NameProperty, AutomationProperty.Register("Name"));

            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, new object[] { LogicalElement.NameProperty, InvokePattern.Pattern });
            stream.Position = 0;
            object[] copy = (object[])formatter.Deserialize(stream);

            // Deserialization maps back to the registered instances, so identifiers compare by
            // reference after a round trip.
            Assert.Same(LogicalElement.NameProperty, copy[0]);
            Assert.Same(InvokePattern.Pattern, copy[1]);
        }
    }
}
