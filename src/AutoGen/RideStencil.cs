//  File : Assets/data/table/RideStencil.xlsx
// Sheet : RideStencil

using LTGame;
using System.Xml.Serialization;

namespace AutoGen
{
// RideStencil表
public class RideStencil : IConfigItem
{

	public int id;	// 标识

	public string name;	// 名称

	/// <summary>
	/// position, rotation and scale are stored as text and parsed elsewhere.
	/// </summary>
	public string position;	// 位置

	public string rotation;	// 旋转

	public string scale;	// 缩放

	public string icon_str;	// 图片

	public string model_path;	// 模型路径

	public int ID()
	{
		return id;
	}

}
}
