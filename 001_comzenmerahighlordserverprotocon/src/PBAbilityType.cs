/*
 * Defines the kinds of stat or effect as a protobuf-net enum with 35 members numbered 0 to 34 with
 * no gaps. Each ProtoEnum attribute repeats the member's own name and number, so the wire value
 * and the C# value are identical. Because the serialized form carries only the number, renumbering
 * or reordering a member silently changes the meaning of data already written or sent by the other
 * side. Because the names are kept the same as the members, the schema names match the code.
 */
namespace com.zenmera.highlordserver.proto.config
{
  [global::ProtoBuf.ProtoContract(Name=@"PBAbilityType")]
  public enum PBAbilityType
  {    
    /// <summary>
    /// The value 0 is also default(PBAbilityType) in C#, so an unset variable of this type reads as
    /// hp.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"hp", Value=0)]
    hp = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"physicalArmor", Value=1)]
    physicalArmor = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"magicArmor", Value=2)]
    magicArmor = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"damageFree", Value=3)]
    damageFree = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"attack", Value=4)]
    attack = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"ap", Value=5)]
    ap = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"realPhysical", Value=6)]
    realPhysical = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"realMagic", Value=7)]
    realMagic = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"killToHeal", Value=8)]
    killToHeal = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"autoHp", Value=9)]
    autoHp = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"poison", Value=10)]
    poison = 10,
    [global::ProtoBuf.ProtoEnum(Name=@"critical", Value=11)]
    critical = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"miss", Value=12)]
    miss = 12,
    [global::ProtoBuf.ProtoEnum(Name=@"shoot", Value=13)]
    shoot = 13,
    [global::ProtoBuf.ProtoEnum(Name=@"tenacity", Value=14)]
    tenacity = 14,
    /// <summary>
    /// Members from 15 through 24 all carry a Scale suffix, unlike the plain values before them,
    /// such as attack at 4 against attackScale at 20.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"throughAttackScale", Value=15)]
    throughAttackScale = 15,
    [global::ProtoBuf.ProtoEnum(Name=@"coolDownScale", Value=16)]
    coolDownScale = 16,
    [global::ProtoBuf.ProtoEnum(Name=@"moveSpeedScale", Value=17)]
    moveSpeedScale = 17,
    [global::ProtoBuf.ProtoEnum(Name=@"violenceScale", Value=18)]
    violenceScale = 18,
    [global::ProtoBuf.ProtoEnum(Name=@"hpScale", Value=19)]
    hpScale = 19,
    [global::ProtoBuf.ProtoEnum(Name=@"attackScale", Value=20)]
    attackScale = 20,
    [global::ProtoBuf.ProtoEnum(Name=@"apScale", Value=21)]
    apScale = 21,
    [global::ProtoBuf.ProtoEnum(Name=@"physicalArmorScale", Value=22)]
    physicalArmorScale = 22,
    [global::ProtoBuf.ProtoEnum(Name=@"magicArmorScale", Value=23)]
    magicArmorScale = 23,
    [global::ProtoBuf.ProtoEnum(Name=@"healScale", Value=24)]
    healScale = 24,
    /// <summary>
    /// Values 25 to 28 form the run of members whose names begin with energy.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"energy", Value=25)]
    energy = 25,
    [global::ProtoBuf.ProtoEnum(Name=@"energyRestorePerSec", Value=26)]
    energyRestorePerSec = 26,
    [global::ProtoBuf.ProtoEnum(Name=@"energyRestorePerKill", Value=27)]
    energyRestorePerKill = 27,
    [global::ProtoBuf.ProtoEnum(Name=@"energyReduce", Value=28)]
    energyReduce = 28,
    /// <summary>
    /// Values 29 to 31 follow the energy group in one contiguous block.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"faint", Value=29)]
    faint = 29,
    [global::ProtoBuf.ProtoEnum(Name=@"stone", Value=30)]
    stone = 30,
    [global::ProtoBuf.ProtoEnum(Name=@"interrupt", Value=31)]
    interrupt = 31,
    [global::ProtoBuf.ProtoEnum(Name=@"steelArmorPower", Value=32)]
    steelArmorPower = 32,
    [global::ProtoBuf.ProtoEnum(Name=@"shield", Value=33)]
    shield = 33,
    /// <summary>
    /// This is the highest number in use, so a new member numbered 35 or above leaves every
    /// existing stored value unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"speed", Value=34)]
    speed = 34
  }
    
}
