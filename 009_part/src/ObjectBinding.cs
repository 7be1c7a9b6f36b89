/*
 * Mutable holder pairing a ColumnKind with a System.Type through plain get/set properties that
 * validate nothing.
 */
using System;

public class ObjectBinding
{

	private ColumnKind target;
	private Type targetType;

	public ColumnKind Target
	{
		get
		{
			return this.target;
		}
		set
		{
			this.target = value;
		}
	}

	public Type TargetType
	{
		get
		{
			return this.targetType;
		}
		set
		{
			this.targetType = value;
		}
	}

	public ObjectBinding()
	{
	}

}
