/*
 * Checks that protocol messages survive a write-then-read trip through ProtobufSerializer. One
 * test writes two PBBaseMessage values back to back into one stream, each with a Base128 length
 * prefix and field number 0. It then reads them back as a sequence and checks every field, and
 * that sub-messages never set come back null. The other test serializes one
 * PBViewMailTransferContent with nested rewards, a Pair, a battle summary and a sender. It checks
 * that the Specified flags track which fields were written, including ones set to zero or to the
 * empty string.
 */
using System.IO;
using System.Linq;
using com.zenmera.highlord;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;
using ProtoBuf;
using Xunit;

namespace LittleEmpire2.Tests
{
    /// <summary>
    /// The protocol layer: the precompiled model (003) with its runtime-model fallback, and the
    /// message classes (001), used the way the client's network and mail code use them.
    /// </summary>
    public class ProtoTests
    {
        [Fact]
        public void LoginRequestCrossesTheWireAsHttpMgrSendsIt()
        {
            // Both the common part and the request are filled so that string, int, long and bytes
            // values all cross the wire.
            var login = new PBLoginMessage
            {
                commonRequest = new PBCommonRequest { version = "1.0.1", confVersion = 7, instanceMd5 = new byte[] { 1, 2, 3 } },
                request = new PBLoginMessage.PBRequest { email = "knight@example.org", password = "s3cret", id = 42L, serverId = 3 },
            };
            // Only the action is set here, so after reading, this message's login must still be
            // null and not borrowed from the first record.
            var heartBeat = new PBBaseMessage { action = PBBaseMessage.Action.HEART_BEAT_REQ };
            var serializer = new ProtobufSerializer();
            var stream = new MemoryStream();
            // HttpMgr.SendPost writes each message of a batch with a Base128 prefix ...
            serializer.SerializeWithLengthPrefix(stream, new PBBaseMessage { action = PBBaseMessage.Action._login, login = login },
                typeof(PBBaseMessage), PrefixStyle.Base128, 0);
            // The stream is not reset between writes, so the two prefixed records sit end to end
            // and only the prefixes mark where the first one ends.
            serializer.SerializeWithLengthPrefix(stream, heartBeat, typeof(PBBaseMessage), PrefixStyle.Base128, 0);

            // ... and HttpMsgMgr.AddMsg splits a body the same way.
            var read = serializer.DeserializeItems<PBBaseMessage>(new MemoryStream(stream.ToArray()), PrefixStyle.Base128, 0).ToList();

            // A count of two shows that neither record swallowed the other.
            Assert.Equal(2, read.Count);
            Assert.Equal(PBBaseMessage.Action._login, read[0].action);
            Assert.Equal("knight@example.org", read[0].login.request.email);
            Assert.Equal("s3cret", read[0].login.request.password);
            Assert.Equal(42L, read[0].login.request.id);
            Assert.Equal(3, read[0].login.request.serverId);
            Assert.Equal("1.0.1", read[0].login.commonRequest.version);
            Assert.Equal(7, read[0].login.commonRequest.confVersion);
            Assert.True(read[0].login.commonRequest.instanceMd5Specified);
            Assert.Equal(new byte[] { 1, 2, 3 }, read[0].login.commonRequest.instanceMd5);
            // getServerList was never assigned, so it reads back null.
            Assert.Null(read[0].getServerList);
            Assert.Equal(PBBaseMessage.Action.HEART_BEAT_REQ, read[1].action);
            Assert.Null(read[1].login);
        }

        [Fact]
        public void MailWithRewardsAndPairRoundTripsThroughTheHandWrittenLayout()
        {
            // The title is set to "" so a field set to its default can be told apart from content,
            // which is never set.
            var mail = new PBViewMailTransferContent { id = 9001L, transferType = 2, status = 0, sendtime = 1400000000L, title = "" };
            mail.property.Add(new PBViewReward { type = 1, count = 500 });
            // A count of 0 that is assigned explicitly, next to a level, tests that a zero value
            // is kept as present.
            mail.property.Add(new PBViewReward { type = 4, count = 0, level = 3 });
            var pair = new PBViewMailTransferContent.Pair { key = 5, valueInt = 0, valueString = "loot" };
            // The -1 and the order 3, -1, 7 check negative values and element order in a repeated
            // int field.
            pair.valueIntArray.AddRange(new[] { 3, -1, 7 });
            pair.reward.Add(new PBViewReward { type = 2, count = 10 });
            pair.summary = new PBBattleSummaryMessage { leftWin = true };
            pair.summary.rightWarriorDead.Add(12);
            mail.data.Add(pair);
            mail.sender = new PBViewUserSimple { name = "Ada", level = 9 };

            var serializer = new ProtobufSerializer();
            var stream = new MemoryStream();
            serializer.Serialize(stream, mail);
            // Serialize leaves the position at the end, so without the rewind the read would start
            // past the data.
            stream.Position = 0;
            var back = (PBViewMailTransferContent)serializer.Deserialize(stream, null, typeof(PBViewMailTransferContent));

            Assert.Equal(9001L, back.id);
            Assert.Equal(2, back.transferType);
            Assert.Equal(1400000000L, back.sendtime);
            Assert.True(back.titleSpecified);          // set to "" is still present
            Assert.False(back.contentSpecified);
            Assert.Equal(2, back.property.Count);
            Assert.Equal(500, back.property[0].count);
            Assert.False(back.property[0].levelSpecified);
            Assert.True(back.property[1].countSpecified); // a 0 that was set survives as present
            Assert.Equal(0, back.property[1].count);
            Assert.Equal(3, back.property[1].level);
            Assert.Equal("Ada", back.sender.name);
            Assert.Equal(9, back.sender.level);
            // Assert.Single both requires exactly one pair and returns it for the checks below.
            var p = Assert.Single(back.data);
            Assert.Equal(5, p.key);
            Assert.True(p.valueIntSpecified);
            Assert.Equal(0, p.valueInt);
            // valueLong was never assigned, so its flag stays false, while valueInt, set to 0, is
            // present.
            Assert.False(p.valueLongSpecified);
            Assert.Equal("loot", p.valueString);
            Assert.Equal(new[] { 3, -1, 7 }, p.valueIntArray);
            Assert.Equal(10, Assert.Single(p.reward).count);
            Assert.True(p.summary.leftWin);
            Assert.Equal(12, Assert.Single(p.summary.rightWarriorDead));
            // playback was never assigned, so it must read back as null.
            Assert.Null(p.playback);
        }
    }
}
