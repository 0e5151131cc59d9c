/*
 * Keeps one persistent sprite lookup built from a prefab's sprite list. The first access to
 * Instance creates it from Resources, keeps it across scene loads and indexes the sprites by name
 * for NewSprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SolbeTro
{
	public class ImageLoad : MonoBehaviour
	{
		public List<Sprite> SpriteList;
		private Dictionary<string, Sprite> SpriteDic;

		private static ImageLoad instance = null;


		private static string ImagePath = "Image/";
		public static ImageLoad Instance
		{
			get {
                if (instance == null)
				{
                    GameObject gameObj = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load("ImageLoad/ImageLoad")));
					gameObj.name = "ImageLoad";
					gameObj.SetActive(true);
					DontDestroyOnLoad(gameObj);
					instance = gameObj.GetComponent<ImageLoad>();

					instance.Init();
				}
				return instance;
			}
		}


		private void Init()
		{
			SpriteDic = new Dictionary<string, Sprite>();
			foreach (var item in SpriteList)
			{
				// On duplicate names the first sprite is kept, and the rest are logged and
				// skipped.
				if (SpriteDic.ContainsKey(item.name))
				{
					Debug.LogError("there are muti sprite named \"" + item.name + "\".");
					continue;
				}
				SpriteDic.Add(item.name, item);
			}
		}


		public Sprite NewSprite(string spriteName)
		{
			// Keeps only the text after the last '/', so "GameUI/shouzhi" becomes "shouzhi"; with
			// no '/', LastIndexOf is -1 and the whole name stays.
			spriteName = spriteName.Substring(spriteName.LastIndexOf('/') + 1, spriteName.Length - spriteName.LastIndexOf('/') - 1);
			//为了支持分包，要先判断字典里是是不是已经存在了												
			if (!SpriteDic.ContainsKey(spriteName))
			{
				// Unknown names return null.
				return null;
			}
			return SpriteDic[spriteName];
		}
	}
}
