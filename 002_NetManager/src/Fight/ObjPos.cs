/*
 * Two positions, where Up is the zero default and Middle is 1.
 */
namespace Fight
{
	//物体装载位置
	public enum ObjPos
	{
		Up,
		Middle
	}
}
