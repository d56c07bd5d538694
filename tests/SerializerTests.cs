/*
 * Round-trips a files group through CSerializer in ProtoBufBinary2 mode. It then checks the
 * output's leading 16-byte GUID, the group's version and a file's size, and that two keys holding
 * one file object still share one object after reading back.
 */
using System;
using AIPortableService2;
using PGContentDataDecl1;
using Xunit;

namespace Tests
{
    /// <summary>The code's own serializer: every local .pbf2 file and the wire use ProtoBufBinary2.</summary>
    public class SerializerTests
    {
        [Fact]
        public void CourseMainFileSurvivesProtoBufBinary2WithSharedReferences()
        {
            var file = new SFileData { Name = "CLsid_P16ru_Common_V_1.pbf2", Version = 1, Size = 10 };
            var group = new SFilesGroupData { Version = 3 };
            group.Files[file.Name] = file;
            // A second key for the same object: Assert.Same below fails if the mode writes each
            // reference as its own copy instead of keeping one shared instance.
            group.Files["alias"] = file;

            byte[] data = CSerializer.ObjectSerialize(group, SerializationModesEnum.ProtoBufBinary2);
            var back = CSerializer.SerializedObjectGet<SFilesGroupData>(data, SerializationModesEnum.ProtoBufBinary2);

            Assert.Equal(new Guid("A3326B39-E12A-4248-BFCD-EF9C4711C1A1"), new Guid(data[..16]));
            Assert.Equal(3, back.Version);
            Assert.Equal(10, back.Files["CLsid_P16ru_Common_V_1.pbf2"].Size);
            Assert.Same(back.Files["alias"], back.Files["CLsid_P16ru_Common_V_1.pbf2"]);
        }
    }
}
