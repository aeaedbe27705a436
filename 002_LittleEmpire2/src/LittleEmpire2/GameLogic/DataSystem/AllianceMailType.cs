/*
 * Alliance mail kinds with fixed codes 401 to 409, so the numbers stay the same even if members
 * are reordered.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
    public enum AllianceMailType
    {
        AllianceAllow = 401,
        AllianceDismiss = 402,
        AllianceKick = 403,
        AlliancePromotion = 404,
        AllianceDemotion = 405,
        AllianceChangeChief = 406,
        AllianceContribution = 407,
        AllianceTech = 408,
        AllianceDeny = 409
    }
}
