//  File : Assets/data/table/BoxStencil.xlsx
// Sheet : BoxStencil

using LTGame;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AutoGen
{

// BoxStencil表
public class BoxStencil : IConfigItem
{

	public int id;	// 标识

	public string name;	// 描述

	public string icon;	// 关卡图片

	public int level;	// 等级

	public int reward_coin;	// 金币数量

	/// <summary>
	/// reward_item, num and odds are strings that other code parses.
	/// </summary>
	public string reward_item;	// 物品数量

	public string num;	// 数量（倍数）

	public string odds;	// 几率

	public int unlock_time;	// 解锁时间

	public int unlock_coin;	// 金币数量

	public int ID()
	{
		return id;
	}

}

/// <summary>
/// Config holding every chest row, looked up under KEY_NAME.
/// </summary>
public class BoxStencilConfig : IConfig
{
	public const string CONFIG_PATH = "Assets/data/config/BoxStencil.json";

	public const string KEY_NAME = "BoxStencil";

	/// <summary>
	/// 列表
	/// </summary>
	public List<BoxStencil> dataList;

	public string GetKeyName()
	{
		return KEY_NAME;
	}

	public string GetLoadPath()
	{
		return CONFIG_PATH;
	}
}
}
