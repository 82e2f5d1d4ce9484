//  File : Assets/data/table/ChipStencil.xlsx
// Sheet : ChipStencil

using LTGame;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AutoGen
{

// ChipStencil表
public class ChipStencil : IConfigItem
{

	/// <summary>
	/// ID() returns this field unchanged, so it is the value any caller sees through
	/// IConfigItem.ID() for this chip row.
	/// </summary>
	public int id;	// 标识

	public string icon;	// 关卡头像图片

	public string name;	// 碎片名称

	public int rideid;	// 拥有碎片获得对应

	public int value;	// 碎片增加数量

	public int money;	// 多余碎片转化为金币数量

	public int ID()
	{
		return id;
	}

}

/// <summary>
/// Gives a loader, through IConfig, the JSON path and key name of the chip table, and dataList
/// holds its rows as deserialized.
/// </summary>
public class ChipStencilConfig : IConfig
{
	public const string CONFIG_PATH = "Assets/data/config/ChipStencil.json";

	public const string KEY_NAME = "ChipStencil";

	/// <summary>
	/// 列表
	/// </summary>
	public List<ChipStencil> dataList;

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
