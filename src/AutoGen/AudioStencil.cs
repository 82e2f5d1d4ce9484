//  File : Assets/data/table/AudioStencil.xlsx
// Sheet : AudioStencil

using LTGame;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AutoGen
{

// AudioStencil表
public class AudioStencil : IConfigItem
{

	/// <summary>
	/// ID() returns this field unchanged, so it is the value any caller sees through
	/// IConfigItem.ID() for this row.
	/// </summary>
	public int id;	// 标识

	public string name;	// 描述

	public int loop;	// 是否循环0不循环1循环

	public int priority;	// 优先级 1-高

	public string desc;	// 备注

	public int ID()
	{
		return id;
	}

}

/// <summary>
/// Gives a loader, through IConfig, the JSON path and the key name for this table, while dataList
/// holds the rows as deserialized.
/// </summary>
public class AudioStencilConfig : IConfig
{
	public const string CONFIG_PATH = "Assets/data/config/AudioStencil.json";

	public const string KEY_NAME = "AudioStencil";

	/// <summary>
	/// 列表
	/// </summary>
	public List<AudioStencil> dataList;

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
