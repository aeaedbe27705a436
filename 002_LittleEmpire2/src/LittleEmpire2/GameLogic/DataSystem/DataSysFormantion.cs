/*
 * Saves, loads and deletes the player's battle formation as one protobuf file per slot, under the
 * current local account's record folder. GenerateFormantionByActorList fills the shared layoutData
 * from the soldiers now placed in battle, and SaveFormationToDisk serializes that object.
 * LoadFormation reads a slot back as a layout, or null when the slot has no file.
 * ParseDataToFormationList turns a layout's flat number lists into FormationElement entries.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
	/// <summary>
	/// One placed unit of a formation: which character it is and the grid cell it stands on.
	/// </summary>
	public class FormationElement
	{
		public SelectCharacterIDs CharacterIds;

		public int GridX;

		public int GridY;

		public FormationElement(SelectCharacterIDs characterIds, int gridX, int gridY)
		{
			CharacterIds = characterIds;
			GridX = gridX;
			GridY = gridY;
		}
	}

	public class DataSysFormantion : DataSys
	{
		private string filePath;

		/// <summary>
		/// Reused buffer: each generate clears and refills it, and each save writes this same
		/// object.
		/// </summary>
		private com.zenmera.highlordserver.proto.view.PBViewLayout layoutData = new com.zenmera.highlordserver.proto.view.PBViewLayout();

		private com.zenmera.highlord.ProtobufSerializer serializer = new com.zenmera.highlord.ProtobufSerializer();

		public DataSysFormantion(int id)
			: base(id)
		{
		}

		/// <summary>
		/// Builds &lt;local bundle path&gt;record/&lt;account iid&gt;/ and creates that folder when
		/// it is absent, so the file calls in this class always find it. It needs the LocalAccount
		/// data system to be registered.
		/// </summary>
		public string GetLocalAccountFormationPath()
		{
			DataSysLocalAccount dataSysLocalAccount = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;
			string text = LittleEmpire2.Base.ResMgr.BundleMgr.m_strLocalBundlePath + "record/" + dataSysLocalAccount.currentAccountIid + "/";
			if (!System.IO.Directory.Exists(text))
			{
				System.IO.Directory.CreateDirectory(text);
			}
			return text;
		}

		/// <summary>
		/// When layout is null, layoutData is first rebuilt from the scene. The name is then set on
		/// layoutData, and that object is what gets written to slot index.
		/// </summary>
		public void SaveFormationToDisk(int index, com.zenmera.highlordserver.proto.view.PBViewLayout layout, string name = "")
		{
			if (layout == null)
			{
				GenerateFormantionByActorList();
			}
			layoutData.name = name;
			string str = "formantion";
			// For index 3 the file is formantion3.data; load and clear build the same name.
			str = str + index + ".data";
			string path = GetLocalAccountFormationPath() + str;
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(2048);
			serializer.Serialize(memoryStream, layoutData);
			byte[] buffer = memoryStream.ToArray();
			System.IO.FileStream fileStream;
			// An existing file is truncated, so a shorter save leaves no old bytes at its end.
			if (System.IO.File.Exists(path))
			{
				fileStream = new System.IO.FileStream(path, System.IO.FileMode.Truncate);
			}
			else
			{
				fileStream = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate);
			}
			fileStream.Write(buffer, 0, buffer.Length);
			fileStream.Flush();
			fileStream.Close();
		}

		public void ClearFormationFromDisk(int index)
		{
			string str = "formantion";
			str = str + index + ".data";
			string path = GetLocalAccountFormationPath() + str;
			// The folder exists because the path call creates it, and File.Delete does nothing for
			// a missing file.
			System.IO.File.Delete(path);
		}

		public com.zenmera.highlordserver.proto.view.PBViewLayout LoadFormation(int index)
		{
			string str = "formantion";
			str = str + index + ".data";
			string path = GetLocalAccountFormationPath() + str;
			if (!System.IO.File.Exists(path))
			{
				return null;
			}
			System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate);
			byte[] array = new byte[fileStream.Length];
			// Reads the whole file with one Read call into a buffer of the file's length, then
			// deserializes from memory.
			fileStream.Read(array, 0, (int)fileStream.Length);
			System.IO.MemoryStream source = new System.IO.MemoryStream(array);
			com.zenmera.highlordserver.proto.view.PBViewLayout result = serializer.Deserialize(source, null, typeof(com.zenmera.highlordserver.proto.view.PBViewLayout)) as com.zenmera.highlordserver.proto.view.PBViewLayout;
			fileStream.Flush();
			fileStream.Close();
			return result;
		}

		public System.Collections.Generic.List<FormationElement> ParseDataToFormationList(com.zenmera.highlordserver.proto.view.PBViewLayout layout)
		{
			System.Collections.Generic.List<FormationElement> list = new System.Collections.Generic.List<FormationElement>();
			System.Collections.Generic.List<int> warriorLayoutData = layout.warriorLayoutData;
			System.Collections.Generic.List<long> heroLayoutData = layout.heroLayoutData;
			// warriorLayoutData holds triples (id, x, y) and heroLayoutData holds quads (two ids,
			// x, y), as Generate writes them; lengths that are not multiples of 3 and 4 run past
			// the end. Example: [7, 2, 3] gives one unit with id 7 at (2, 3). Warriors come before
			// heroes in the result.
			for (int i = 0; i < warriorLayoutData.Count; i += 3)
			{
				list.Add(new FormationElement(new SelectCharacterIDs(0L, warriorLayoutData[i]), warriorLayoutData[i + 1], warriorLayoutData[i + 2]));
			}
			for (int j = 0; j < heroLayoutData.Count; j += 4)
			{
				list.Add(new FormationElement(new SelectCharacterIDs(heroLayoutData[j], (int)heroLayoutData[j + 1]), (int)heroLayoutData[j + 2], (int)heroLayoutData[j + 3]));
			}
			return list;
		}

		public com.zenmera.highlordserver.proto.view.PBViewLayout GenerateFormantionByActorList()
		{
			layoutData.heroLayoutData.Clear();
			layoutData.warriorLayoutData.Clear();
			System.Collections.Generic.List<LittleEmpire2.GameLogic.LogicObjs.LogicObj> logicObjsByType = App.Instance.LogicSceneMgr.GetLogicObjsByType(LittleEmpire2.GameLogic.LogicObjs.LogicObjTypeID.SoldierType);
			foreach (LittleEmpire2.GameLogic.LogicObjs.LogicObj item in logicObjsByType)
			{
				LittleEmpire2.GameLogic.LogicObjs.CharacterDataComp characterDataComp = item.GetComp(LittleEmpire2.GameLogic.LogicObjs.LogicObjCompID.CharacterData) as LittleEmpire2.GameLogic.LogicObjs.CharacterDataComp;
				// Only soldier-type objects with character data, a grid cell and isInBattle set
				// are saved.
				if (null != characterDataComp && characterDataComp.gridRect != null && characterDataComp.isInBattle)
				{
					if (characterDataComp.characterIDs.IsHeroData())
					{
						layoutData.heroLayoutData.Add(characterDataComp.characterIDs.soldierId);
						layoutData.heroLayoutData.Add(characterDataComp.characterIDs.heroId);
						layoutData.heroLayoutData.Add(characterDataComp.gridRect.m_x);
						layoutData.heroLayoutData.Add(characterDataComp.gridRect.m_y);
					}
					else
					{
						layoutData.warriorLayoutData.Add(characterDataComp.characterIDs.heroId);
						layoutData.warriorLayoutData.Add(characterDataComp.gridRect.m_x);
						layoutData.warriorLayoutData.Add(characterDataComp.gridRect.m_y);
					}
				}
			}
			return layoutData;
		}
	}
}
