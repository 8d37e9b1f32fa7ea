/*
 * Base row type that fills its public fields from same-named XML attributes by reflection;
 * subclasses supply tableId as the dictionary key.
 */
using System.Xml;
using System;
using System.Reflection;
using ToolBox;

public abstract class XmlTable
{
	public abstract string tableId { get; }

	public virtual void Parse(XmlNode p_xn)
	{
		XmlAttributeCollection xac = p_xn.Attributes;
		for (int i = 0; i < xac.Count; ++i)
		{
			FieldInfo field = this.GetType().GetField(xac.Item(i).Name);
			// Int, float and long values are set only when the CheckFormation test passes,
			// otherwise the field keeps its value; other field types get the raw string.
			if (field.FieldType == typeof(Int32))
			{
				if (CheckFormation.CheckInt(xac.Item(i).Value))
				{
					field.SetValue(this, Int32.Parse(xac.Item(i).Value));
				}
			}
			else if (field.FieldType == typeof(float))
			{
				if (CheckFormation.CheckFloat(xac.Item(i).Value))
				{

					field.SetValue(this, float.Parse(xac.Item(i).Value));
				}
				
			}

			else if (field.FieldType == typeof(long))
			{
				if (CheckFormation.CheckLong(xac.Item(i).Value))
				{
					field.SetValue(this, long.Parse(xac.Item(i).Value));
				}
			}
			else
			{
				field.SetValue(this, xac.Item(i).Value);
			}
		}
	}
}
