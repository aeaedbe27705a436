/*
 * A UITexture that loads its texture from Resources by name. A TexName set before OnStart is only
 * recorded, and OnStart loads it; after OnStart, each non-empty name loads at once. LoadTexture
 * creates a material with the Unlit/Transparent Colored shader if none exists and unloads the
 * previous texture. When loading succeeds, it can make the widget pixel perfect and calls
 * DelegateOnTextureLoaded with null arguments.
 */
using System.Timers;
using UnityEngine;

public class UITextureWrap : UITexture
{
	public ElapsedEventHandler DelegateOnTextureLoaded;

	public string inspectorTexName;

	public bool autoMakePixelPerfect;

	private bool mStarted;

	private bool mStartLoadTexture;

	private Texture2D mTex;

	private string mTexName;

	public string TexName
	{
		get
		{
			return mTexName;
		}
		set
		{
			if (!(value == string.Empty) && value != null && value.Length != 0)
			{
				mTexName = value;
				mStarted = true;
				if (mStartLoadTexture)
				{
					LoadTexture(mTexName);
				}
			}
		}
	}

	protected override void OnStart()
	{
		if (inspectorTexName != null)
		{
			TexName = inspectorTexName;
		}
		if (mStarted)
		{
			mStarted = false;
			LoadTexture(mTexName);
		}
		mStartLoadTexture = true;
	}

	private void LoadTexture(string a)
	{
		if (material == null)
		{
			Shader shader = Shader.Find("Unlit/Transparent Colored");
			material = new Material(shader);
			material.color = Color.white;
		}
		if (mTex != null)
		{
			Resources.UnloadAsset(mTex);
		}
		mTex = Resources.Load(a) as Texture2D;
		if (null == mTex)
		{
			return;
		}
		material.mainTexture = mTex;
		if (autoMakePixelPerfect)
		{
			MakePixelPerfect();
		}
		if (DelegateOnTextureLoaded != null)
		{
			DelegateOnTextureLoaded(null, null);
		}
	}

	public void Release()
	{
		material = null;
		if (mTex != null)
		{
			Resources.UnloadAsset(mTex);
			mTex = null;
		}
	}
}
