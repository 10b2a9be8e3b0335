/*
 * Checks the binary wire format of several messages, and the pay-level table, by writing each
 * message into memory and reading it back. RoundTrip calls the message's Write by name through
 * TNet.TypeExtensions.Invoke. It then returns a reader over a copy of the written bytes, so a test
 * can either call the message's own Read or read raw fields one by one.
 */
using System.IO;
using GAME;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Rules of the wire messages and tables that the jobs rest on.</summary>
    public class ProtocolTests
    {
        /// <summary>
        /// Copying the bytes into a second MemoryStream gives a reader that starts at position 0
        /// and whose Length is exactly what Write produced. The end-of-stream and length asserts
        /// depend on this.
        /// </summary>
        static BinaryReader RoundTrip(object msg)
        {
            var stream = new MemoryStream();
            TNet.TypeExtensions.Invoke(msg, "Write", new BinaryWriter(stream));
            return new BinaryReader(new MemoryStream(stream.ToArray()));
        }

        /// <summary>
        /// Each row pairs a total paid amount with the level GetPayLevel must return; 287 against
        /// 288 pins the step where level 8 becomes 9.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 1)]
        [InlineData(5, 2)]
        [InlineData(287, 8)]
        [InlineData(288, 9)]
        public void PayLevelIsTheHighestVipStepReached(int pay, int level)
        {
            Assert.Equal(level, GlobalFunc.GetPayLevel(pay));
        }

        [Fact]
        public void JoinRoomMsgCarriesTwoSeatsAndEndsAtRoomZero()
        {
            var msg = new JoinRoomMsg { roomID = 7, roomType = RoomType.FaceToFace, roomLevel = RoomLevel.Heavy, level = 12, playing = true };
            msg.infos[0] = new PlayerInfo { userName = "u1", nickname = "A", headurl = "", gender = GenderEnum.Female, pet = "Pet2", petNickName = "B", weight = 600 };
            msg.infos[1] = new PlayerInfo { userName = "u2", nickname = "C", headurl = "h", gender = GenderEnum.Male, pet = "Pet1", petNickName = "D", weight = 900 };
            var reader = RoundTrip(msg);
            var read = new JoinRoomMsg();
            read.Read(reader);
            // Position equal to Length proves Read consumed every byte Write produced, with
            // nothing left over.
            Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
            Assert.Equal((7, RoomType.FaceToFace, RoomLevel.Heavy, (short)12, true), (read.roomID, read.roomType, read.roomLevel, read.level, read.playing));
            Assert.Equal(("u2", GenderEnum.Male, "Pet1", 900), (read.infos[1].userName, read.infos[1].gender, read.infos[1].pet, read.infos[1].weight));
            Assert.Equal(GenderEnum.Female, read.infos[0].gender);

            // With roomID 0 the written message is only the four bytes of the ID, with no room
            // fields or seats after it. Read must stop there as well and leave roomID at 0.
            var refused = RoundTrip(new JoinRoomMsg { roomID = 0 });
            Assert.Equal(4, refused.BaseStream.Length);
            var none = new JoinRoomMsg();
            none.Read(refused);
            Assert.Equal(0, none.roomID);
        }

        [Fact]
        public void UpdatePetsMsgCarriesPetsWithTheirJson()
        {
            // An id above the int range checks that it travels as a 64-bit value. The n entry of
            // the custom JSON must come back as the pet's showName.
            var pet = new Core.Inventory { id = 1234567890123, name = "Pet3", quantity = 750 };
            pet.customData.Set("b", 1700000000);
            pet.customData.Set("n", "小猫");
            var read = new UpdatePetsMsg();
            read.Read(RoundTrip(new UpdatePetsMsg { type = UpdatePetsMsg.UpdateType.Feed, pets = new[] { pet } }));
            Assert.Equal(UpdatePetsMsg.UpdateType.Feed, read.type);
            Assert.Equal((1234567890123L, "Pet3", 750), (read.pets[0].id, read.pets[0].name, read.pets[0].quantity));
            Assert.Equal(1700000000, read.pets[0].customData.QueryInt("b", 0));
            Assert.Equal("小猫", read.pets[0].showName);
        }

        [Fact]
        public void LoginMsgCompressesItsCustomData()
        {
            var json = "{\"s\":200,\"n\":\"游客12345\"}";
            var reader = RoundTrip(new LoginMsg { userName = "u1", customData = json, timestamp = 1700000000 });
            Assert.Equal("u1", reader.ReadString());
            // The second string on the wire is the compressed custom data rather than the JSON,
            // and decompressing it gives the original text.
            var wire = reader.ReadString();
            Assert.NotEqual(json, wire);
            Assert.Equal(json, Compression.DecompressString(wire));
            // Rewinding to 0 lets Read parse the same bytes, and Read must undo the compression so
            // customData matches the JSON sent.
            reader.BaseStream.Position = 0;
            var read = new LoginMsg();
            read.Read(reader);
            Assert.Equal((json, 1700000000), (read.customData, read.timestamp));
        }
    }
}
