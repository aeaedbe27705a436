/// <summary>
/// How HPTextHelper moves a floating label: eNormal leaves it still, eStraigtUpward fades it and
/// lets it rise, eSkillName rises, holds, then fades while rising.
/// </summary>
public enum EHpTextMoveType
{
    eNormal,
    eStraigtUpward,
    eSkillName
}
