/*
 * Describes the ride stencil config to the IConfig loader: a key name, a JSON asset path and a
 * field for the RideStencil entries.
 */
using System.Collections.Generic;
using UnityEngine;
using LTGame;

namespace AutoGen {
	public class RideStencilConfig : IConfig
	{
		public const string CONFIG_PATH = "Assets/data/config/RideStencil.json";

		public List<RideStencil> dataList;

		public const string KEY_NAME = "RideStencil";

		public string GetKeyName()
		{
			return RideStencilConfig.KEY_NAME;
		}

		public string GetLoadPath()
		{
			return RideStencilConfig.CONFIG_PATH;
		}
	}
}
