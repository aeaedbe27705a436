/*
 * Sends an artifact enhance request. It logs the target and material IDs, copies the non-null ID
 * lists into a PBArtifactEnhanceMessage, sets the target ID, and sends the message through HttpMgr
 * inside a PBBaseMessage with the ARTIFACT_ENHANCE action.
 */
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2.Base.NetWork;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public static class HttpArtifactSender
    {
        public static void SendEnhanceRequest(List<long> artifacts, List<long> equips, long enhanceId)
        {
            // Null lists are logged as empty. For example, artifacts {5, 9}, equips null and
            // enhanceId 3 log "Artifact enhance, target ID: 3, artifact IDs: 5, 9, equip IDs: ".
            // Logging happens before the message is built.
            Logger.Log("Artifact enhance, target ID: " + enhanceId + ", artifact IDs: "
                       + string.Join(", ", (artifacts ?? new List<long>()).Select(x=>x.ToString()).ToArray())
                       + ", equip IDs: " + string.Join(", ", (equips ?? new List<long>()).Select(x => x.ToString()).ToArray()));

            com.zenmera.highlordserver.proto.rpc.PBArtifactEnhanceMessage msg
                = HttpMessageBuilder.Instance.BuildCommonMessage<com.zenmera.highlordserver.proto.rpc.PBArtifactEnhanceMessage>();
            // A null list leaves the request's list as the builder created it instead of failing.
            if(artifacts != null)
                msg.request.artifacts.AddRange(artifacts);

            if (equips != null)
                msg.request.equips.AddRange(equips);

            msg.request.enhanceId = enhanceId;

            com.zenmera.highlordserver.proto.rpc.PBBaseMessage baseMessage = new com.zenmera.highlordserver.proto.rpc.PBBaseMessage();
            baseMessage.action = com.zenmera.highlordserver.proto.rpc.PBBaseMessage.Action.ARTIFACT_ENHANCE;
            baseMessage.artifactEnhance = msg;

            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }
    }
}
