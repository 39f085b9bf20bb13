/*
 * Defines the callback signatures for reading a row object's aspect, group key and image index,
 * and for turning values or group keys into strings.
 */
namespace BrightIdeasSoftware
{
	public delegate object AspectGetterDelegate(object rowObject);
	public delegate string AspectToStringConverterDelegate(object value);
	public delegate object GroupKeyGetterDelegate(object rowObject);
	public delegate string GroupKeyToTitleConverterDelegate(object groupKey);
	public delegate int ImageGetterDelegate(object rowObject);
}
