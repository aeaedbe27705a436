/*
 * Protobuf-net contracts for two configuration messages: a skill-effect record and a condition
 * group. Each optional scalar in PBSkillEffectConf is kept in a nullable backing field, so null
 * means absent. Its public getter returns a fixed fallback instead, and a paired Specified
 * property, ShouldSerialize method and Reset method expose and control presence. protobuf-net
 * finds the ShouldSerialize and Reset methods by naming convention and writes a field only when it
 * is present. Repeated fields are get-only lists that callers fill in place. Unrecognised wire
 * fields are kept in a per-object extension store reached through IExtensible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.zenmera.highlordserver.proto.config
{
  /// <summary>
  /// A skill-effect record made of a modifier kind, a target selector, a register target and
  /// moment, a condition id, integer flags, three numeric parameters and two ability parameters;
  /// field numbers are mixed, 2 to 14 for data and 101 to 105 for the enum choices.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBSkillEffectConf")]
  public class PBSkillEffectConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Kind of change an effect applies. Each wire value equals its C# value (0 to 12), and
    /// changeTemp (0) is what modifierEnum reports when the field is absent.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBModifier")]
    public enum PBModifier
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"changeTemp", Value=0)]
      changeTemp = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"changeAttByFix", Value=1)]
      changeAttByFix = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"autoUseSkill", Value=2)]
      autoUseSkill = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"addPassiveSkill", Value=3)]
      addPassiveSkill = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"removePassiveSkill", Value=4)]
      removePassiveSkill = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"damage", Value=5)]
      damage = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"heal", Value=6)]
      heal = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"autoHp", Value=7)]
      autoHp = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"poison", Value=8)]
      poison = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"removeBad", Value=9)]
      removeBad = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"changeHP", Value=10)]
      changeHP = 10,
            
      [global::ProtoBuf.ProtoEnum(Name=@"changeDamage", Value=11)]
      changeDamage = 11,
            
      [global::ProtoBuf.ProtoEnum(Name=@"changeCD", Value=12)]
      changeCD = 12
    }
  
    /// <summary>
    /// Selects which units an effect hits. Note that the modifierEnum-style fallback here is target
    /// (1), not the zero-valued self.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBTargetSelector")]
    public enum PBTargetSelector
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"self", Value=0)]
      self = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"target", Value=1)]
      target = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"source", Value=2)]
      source = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enemyRanHero", Value=3)]
      enemyRanHero = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enemyAllHero", Value=4)]
      enemyAllHero = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enemyWeakHero", Value=5)]
      enemyWeakHero = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"friendWeakHero", Value=6)]
      friendWeakHero = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"friendAllHeroExcludeMe", Value=7)]
      friendAllHeroExcludeMe = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"friendRanHeroExcludeMe", Value=8)]
      friendRanHeroExcludeMe = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"friendAllHero", Value=9)]
      friendAllHero = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enemyNearestFront", Value=10)]
      enemyNearestFront = 10
    }
  
    /// <summary>
    /// Holds no serialized members of its own; it only scopes the PBRegisterTarget enum and keeps
    /// its own extension store for unknown fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"A")]
    public class A : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Unit that an effect is registered on; self (0) is the fallback that registerTargetEnum
      /// returns when unset.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name=@"PBRegisterTarget")]
      public enum PBRegisterTarget
      {
              
        [global::ProtoBuf.ProtoEnum(Name=@"self", Value=0)]
        self = 0,
              
        [global::ProtoBuf.ProtoEnum(Name=@"source", Value=1)]
        source = 1,
              
        [global::ProtoBuf.ProtoEnum(Name=@"target", Value=2)]
        target = 2
      }
    
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Moment when a registered effect fires; direct (0) is the fallback that registerMomentEnum
    /// returns when unset.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PBRegisterMoment")]
    public enum PBRegisterMoment
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"direct", Value=0)]
      direct = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"halo", Value=1)]
      halo = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"startBullet", Value=2)]
      startBullet = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"hitBullet", Value=3)]
      hitBullet = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"beforeDamage", Value=4)]
      beforeDamage = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"killed", Value=5)]
      killed = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"nextState", Value=6)]
      nextState = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"perSecond", Value=7)]
      perSecond = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"missed", Value=8)]
      missed = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"useSkill", Value=9)]
      useSkill = 9
    }
  
    /// <summary>
    /// Store for wire fields this contract does not know, so they can survive a read and write
    /// round trip; it stays null until requested with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Null means the field was not set or not on the wire; a value, even changeTemp, means it is
    /// present and will be written as field 101.
    /// </summary>
    private PBModifier? _modifierEnum;
    [global::ProtoBuf.ProtoMember(101, IsRequired=false, Name=@"modifierEnum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public PBModifier modifierEnum
    {
      // Absent reads as changeTemp, so only modifierEnumSpecified can tell an unset field from an
      // explicit changeTemp.
      get { return _modifierEnum ?? PBModifier.changeTemp; }
      set { _modifierEnum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool modifierEnumSpecified
    {
      get { return _modifierEnum != null; }
      // Changes state only when the requested flag differs from current presence. For example,
      // setting true on an unset field stores the fallback changeTemp and makes it present,
      // setting false on a set field clears it, and any other call leaves the stored value alone.
      set { if (value == (_modifierEnum== null)) _modifierEnum = value ? this.modifierEnum : (PBModifier?)null; }
    }
    /// <summary>
    /// protobuf-net calls this to decide whether to emit the field, so an unset field is skipped
    /// rather than written with its fallback.
    /// </summary>
    private bool ShouldSerializemodifierEnum() { return this.modifierEnumSpecified; }
    /// <summary>
    /// Clears the field back to absent; it goes through the Specified setter, so it has no effect
    /// when already unset.
    /// </summary>
    private void ResetmodifierEnum() { this.modifierEnumSpecified = false; }
  
    private int? _conditionID;
    /// <summary>
    /// Field 2; absent reads as 0, so a real condition id of 0 is distinguishable only through
    /// conditionIDSpecified.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name=@"conditionID", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int conditionID
    {
      get { return _conditionID ?? default(int); }
      set { _conditionID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool conditionIDSpecified
    {
      get { return _conditionID != null; }
      set { if (value == (_conditionID== null)) _conditionID = value ? this.conditionID : (int?)null; }
    }
    private bool ShouldSerializeconditionID() { return this.conditionIDSpecified; }
    private void ResetconditionID() { this.conditionIDSpecified = false; }
  
    /// <summary>
    /// Repeated field 6 with no setter, so the list instance is fixed for the object's life and
    /// entries are added or removed in place; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _flags = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"flags", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> flags
    {
      get { return _flags; }
    }
  
    private PBTargetSelector? _targetSelectorEnum;
    [global::ProtoBuf.ProtoMember(103, IsRequired=false, Name=@"targetSelectorEnum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public PBTargetSelector targetSelectorEnum
    {
      // Unlike the other enums, the fallback is target (1), not the zero value: a fresh object
      // reports target while targetSelectorEnumSpecified is false and nothing is written.
      get { return _targetSelectorEnum ?? PBTargetSelector.target; }
      set { _targetSelectorEnum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool targetSelectorEnumSpecified
    {
      get { return _targetSelectorEnum != null; }
      set { if (value == (_targetSelectorEnum== null)) _targetSelectorEnum = value ? this.targetSelectorEnum : (PBTargetSelector?)null; }
    }
    private bool ShouldSerializetargetSelectorEnum() { return this.targetSelectorEnumSpecified; }
    private void ResettargetSelectorEnum() { this.targetSelectorEnumSpecified = false; }
  
    /// <summary>
    /// Uses the enum nested in A; the fallback self (0) is returned while the field is absent.
    /// </summary>
    private A.PBRegisterTarget? _registerTargetEnum;
    [global::ProtoBuf.ProtoMember(104, IsRequired=false, Name=@"registerTargetEnum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public A.PBRegisterTarget registerTargetEnum
    {
      get { return _registerTargetEnum ?? A.PBRegisterTarget.self; }
      set { _registerTargetEnum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool registerTargetEnumSpecified
    {
      get { return _registerTargetEnum != null; }
      set { if (value == (_registerTargetEnum== null)) _registerTargetEnum = value ? this.registerTargetEnum : (A.PBRegisterTarget?)null; }
    }
    private bool ShouldSerializeregisterTargetEnum() { return this.registerTargetEnumSpecified; }
    private void ResetregisterTargetEnum() { this.registerTargetEnumSpecified = false; }
  
    private PBRegisterMoment? _registerMomentEnum;
    [global::ProtoBuf.ProtoMember(105, IsRequired=false, Name=@"registerMomentEnum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public PBRegisterMoment registerMomentEnum
    {
      // Absent reads as direct; set registerMomentEnumSpecified to check for an explicit direct.
      get { return _registerMomentEnum ?? PBRegisterMoment.direct; }
      set { _registerMomentEnum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool registerMomentEnumSpecified
    {
      get { return _registerMomentEnum != null; }
      set { if (value == (_registerMomentEnum== null)) _registerMomentEnum = value ? this.registerMomentEnum : (PBRegisterMoment?)null; }
    }
    private bool ShouldSerializeregisterMomentEnum() { return this.registerMomentEnumSpecified; }
    private void ResetregisterMomentEnum() { this.registerMomentEnumSpecified = false; }
  
    private double? _extra0;
    /// <summary>
    /// Fields 10 to 12 hold the three numeric effect parameters; each reads as 0.0 when absent and
    /// follows the same presence pattern as the enum fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired=false, Name=@"extra0", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public double extra0
    {
      get { return _extra0 ?? default(double); }
      set { _extra0 = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool extra0Specified
    {
      get { return _extra0 != null; }
      set { if (value == (_extra0== null)) _extra0 = value ? this.extra0 : (double?)null; }
    }
    private bool ShouldSerializeextra0() { return this.extra0Specified; }
    private void Resetextra0() { this.extra0Specified = false; }
  
    private double? _extra1;
    [global::ProtoBuf.ProtoMember(11, IsRequired=false, Name=@"extra1", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public double extra1
    {
      get { return _extra1 ?? default(double); }
      set { _extra1 = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool extra1Specified
    {
      get { return _extra1 != null; }
      set { if (value == (_extra1== null)) _extra1 = value ? this.extra1 : (double?)null; }
    }
    private bool ShouldSerializeextra1() { return this.extra1Specified; }
    private void Resetextra1() { this.extra1Specified = false; }
  
    private double? _extra2;
    [global::ProtoBuf.ProtoMember(12, IsRequired=false, Name=@"extra2", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public double extra2
    {
      get { return _extra2 ?? default(double); }
      set { _extra2 = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool extra2Specified
    {
      get { return _extra2 != null; }
      set { if (value == (_extra2== null)) _extra2 = value ? this.extra2 : (double?)null; }
    }
    private bool ShouldSerializeextra2() { return this.extra2Specified; }
    private void Resetextra2() { this.extra2Specified = false; }
  
    private PBAbilityType? _extra0Ability;
    /// <summary>
    /// Fields 13 and 14 hold ability-typed parameters; each reads as speed when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired=false, Name=@"extra0Ability", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public PBAbilityType extra0Ability
    {
      get { return _extra0Ability ?? PBAbilityType.speed; }
      set { _extra0Ability = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool extra0AbilitySpecified
    {
      get { return _extra0Ability != null; }
      set { if (value == (_extra0Ability== null)) _extra0Ability = value ? this.extra0Ability : (PBAbilityType?)null; }
    }
    private bool ShouldSerializeextra0Ability() { return this.extra0AbilitySpecified; }
    private void Resetextra0Ability() { this.extra0AbilitySpecified = false; }
  
    private PBAbilityType? _extra1Ability;
    /// <summary>
    /// Same pattern as extra0Ability, on field 14.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired=false, Name=@"extra1Ability", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public PBAbilityType extra1Ability
    {
      get { return _extra1Ability ?? PBAbilityType.speed; }
      set { _extra1Ability = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool extra1AbilitySpecified
    {
      get { return _extra1Ability != null; }
      set { if (value == (_extra1Ability== null)) _extra1Ability = value ? this.extra1Ability : (PBAbilityType?)null; }
    }
    private bool ShouldSerializeextra1Ability() { return this.extra1AbilitySpecified; }
    private void Resetextra1Ability() { this.extra1AbilitySpecified = false; }
    /// <summary>
    /// Explicit interface implementation used by protobuf-net to reach the extension store,
    /// creating it lazily only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A group of conditions keyed by an integer id; the id is a required field and the conditions
  /// form a repeated nested-message field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBConditionsConf")]
  public class PBConditionsConf : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Plain int with no nullable backing and no Specified pair, so it is always present and is
    /// written even when 0.
    /// </summary>
    private int _gid;
    /// <summary>
    /// IsRequired marks field 1 as required in the contract, unlike every field of
    /// PBSkillEffectConf.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name=@"gid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    public int gid
    {
      get { return _gid; }
      set { _gid = value; }
    }
    /// <summary>
    /// Repeated field 2 of nested PBCondition messages; get-only, so entries are added to this one
    /// list instance and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBCondition> _condition = new global::System.Collections.Generic.List<PBCondition>();
    [global::ProtoBuf.ProtoMember(2, Name=@"condition", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBCondition> condition
    {
      get { return _condition; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Same lazy extension-store access as in PBSkillEffectConf, kept separately for each object.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
