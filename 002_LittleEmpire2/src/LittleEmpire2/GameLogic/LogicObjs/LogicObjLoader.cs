/*
 * Base loader and the parameter types its subclasses expect. The constructor makes an empty
 * "logic" GameObject, attaches a LogicObj through the overridable CreateLogicObj and initiates it,
 * so every loader owns its logic object before Load is called. Load fills logicObj.DisplayObject
 * and sets ResReady. Each subclass casts the LoaderParam to its own parameter class, and a
 * mismatched type leaves a null param.
 */
using System;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using Object = UnityEngine.Object;

namespace LittleEmpire2.GameLogic.LogicObjs
{ 
    public class LogicObjLoader
    {
        public LogicObj logicObj;
        public LogicObjLoader(string ctrlName, int type)
        {
            GameObject holder = new GameObject("logic");
            // CreateLogicObj is virtual and called from this constructor, so a subclass override
            // runs before the subclass's own constructor body; LogicObjSpawnLoader relies on this
            // to attach its own LogicObj type.
            logicObj = CreateLogicObj(holder);
            logicObj.Initiate(ctrlName, type);
        }

        //添加居民区触碰区域，用于不可走到的区域
        public BoxCollider AddBoxCollider(GameObject clone, bool useTrigger = true)
        {
            // An existing BoxCollider is returned as it is, with nothing else added. A kinematic
            // Rigidbody without gravity is attached only when a new collider is added, useTrigger
            // is true and no Rigidbody exists, so physics never moves the object.
            BoxCollider collider = clone.GetComponent<BoxCollider>();
            if (collider == null)
            {
                collider = clone.AddComponent<BoxCollider>();

                if(useTrigger&&null==clone.GetComponent<Rigidbody>())
                {
                    Rigidbody rigi = clone.AddComponent<Rigidbody>();
                    rigi.isKinematic = true;
                    rigi.useGravity = false;
                }
            }
            return collider;
        }

        public virtual void Load(LoaderParam param)
        {
            // Default load for a SingleObjectLoaderParam: a synchronous LoadRes and a clone at the
            // world origin, ready in the same call; any other param type makes pa null and the
            // next line throw.
            SingleObjectLoaderParam pa = param as SingleObjectLoaderParam;

            Object obj = App.Instance.ResMgr.LoadRes(pa.resName);
            logicObj.DisplayObject = Object.Instantiate(obj) as GameObject;
            logicObj.DisplayObject.transform.position = Vector3.zero;
            logicObj.ResReady = true;
        }

        /// <summary>
        /// Override to attach a LogicObj subclass to the holder instead of the base type.
        /// </summary>
        protected virtual LogicObj CreateLogicObj(GameObject holder)
        {
            return holder.AddComponent<LogicObj>();
        }
    }

    //所有创建mainHolderGameObj所需的参数
    //由LogicObj完成创建过程
    public abstract class LoaderParam { }

    public class SingleObjectLoaderParam:LoaderParam
    {
        public string resName = string.Empty;
        public SingleObjectLoaderParam(string resName)
        {
            this.resName = resName;
        }
    }
    public class WeaponLoaderParam : LoaderParam
    {
        public string prefab = string.Empty;
        public Vector3 spawnPos;

        public WeaponLoaderParam(string prefab, Vector3 spawnPos)
        {
            this.prefab = prefab;
            this.spawnPos = spawnPos;
        }
    }

    public class SingleObjectFakeLoaderParam:LoaderParam
    {
        public GameObject fakeObj;
        public SingleObjectFakeLoaderParam(GameObject fakeObj)
        {
            this.fakeObj = fakeObj;
        }
    }

    public class CharacterLoaderParam:LoaderParam
    {
        public string meshPath = string.Empty;
        public string texturePath = string.Empty;

        /// <summary>
        /// Uniform scale applied to the character; sizeX and sizeZ are the shadow extents, and 0 in
        /// either turns the shadow off.
        /// </summary>
        public float size = 1.0f;
        public float sizeX;
        public float sizeZ;

        public Vector3 initPos;

        /// <summary>
        /// Shadow extents default to 4 by 4, and initPos stays Vector3.zero unless the six-argument
        /// constructor is used.
        /// </summary>
        public CharacterLoaderParam(string meshPath, string texturePath, float size):this(meshPath, texturePath, size, 4.0f, 4.0f)
        {
            
        }

        public CharacterLoaderParam(string meshPath, string texturePath, float size,float sizeX,float sizeZ)
        {
            this.meshPath = meshPath;
            this.texturePath = texturePath;
            this.size = size;
            this.sizeX = sizeX;
            this.sizeZ = sizeZ;
        }

        public CharacterLoaderParam(string meshPath, string texturePath, float size, float sizeX, float sizeZ, Vector3 initPos)
        {
            this.meshPath = meshPath;
            this.texturePath = texturePath;
            this.size = size;
            this.sizeX = sizeX;
            this.sizeZ = sizeZ;
            this.initPos = initPos;
        }
    }

    public class BuildingLoaderParam:LoaderParam
    {
        /// <summary>
        /// Makes BuildingLoader read the building id from the RemoteBuildingData component instead
        /// of BuildingData.
        /// </summary>
        public bool remote;
        public string mesh = string.Empty;
        public string texture = string.Empty;
        public string clearEffect = string.Empty;

        public BuildingLoaderParam(string mesh, string texture, string clearEffect, bool removeLoad)
        {
            this.mesh = mesh;
            this.texture = texture;
            this.clearEffect = clearEffect;
            this.remote = removeLoad;
        }
    }

    public class AvatarLoaderParam:LoaderParam
    {
        public string[] parts;
        public string resName = string.Empty;

        public AvatarLoaderParam(string resName, string[] parts)
        {
            this.resName = resName;
            this.parts = parts;
        }
    } 

    public class TerrainLoaderParam:LoaderParam
    {
        private GameObject terrain;
        public TerrainLoaderParam(GameObject terrain)
        {
            this.terrain = terrain;
        }

        /// <summary>
        /// Read-only; TerrainLoader uses this object directly as its display object.
        /// </summary>
        public GameObject Terrain
        {
            get { return terrain; }
        }

    } 
}
