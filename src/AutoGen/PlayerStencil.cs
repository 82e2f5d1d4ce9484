//  File : Assets/data/table/PlayerStencil.xlsx
// Sheet : PlayerStencil

using LTGame;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AutoGen
{

// PlayerStencil表
public class PlayerStencil : IConfigItem
{

	public int id;	// 标识

	public string name;	// 名称

	public string icon_str;	// 图片

	public string model_path;	// 模型路径

	public string intro;	// 描述

	/// <summary>
	/// unlock_type is 1 for unlocked, 2 for a coin unlock and 3 for an ad unlock.
	/// </summary>
	public int unlock_type;	// 解锁方式：1已解锁，2金币解锁，3广告解锁

	public int numb;	// 数量

	public int cost_coin;	// 货币价格

	public int group;	// 组

	/// <summary>
	/// The audio fields hold ids from the audio table.
	/// </summary>
	public int swing_audio;	// 摇摆音效

	public int move_audio;	// 移动音效

	public int move2_audio;	// 移动音效（复数）

	public int dead_audio;	// 死亡音效

	public int ID()
	{
		return id;
	}

}

/// <summary>
/// Config holding every character row.
/// </summary>
public class PlayerStencilConfig : IConfig
{
	public const string CONFIG_PATH = "Assets/data/config/PlayerStencil.json";

	public const string KEY_NAME = "PlayerStencil";

	/// <summary>
	/// 列表
	/// </summary>
	public List<PlayerStencil> dataList;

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
