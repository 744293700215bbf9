/*
 * Declares reflection metadata for classes and their fields: a class-level marker, an abstract
 * field attribute carrying an optional key name and key value, and subclasses that add a type
 * override, an element type or a counter type. The key attribute and the unknown-message marker
 * derive directly from Attribute, so they are not BOFAttribute instances. BofAttributes groups, in
 * public fields, one BOFAttribute, a key flag, a key attribute and a FieldInfo. The attributes
 * only store constructor values and expose them read-only; nothing here interprets them.
 */
using System;

namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VsipProtocol
{
	#region Bof Attributes

	[AttributeUsage(AttributeTargets.Class)]
	public class BinaryObjectAttribute : Attribute
	{
		public BinaryObjectAttribute()
		{
		}
	}

	/// <summary>
	/// Limited to fields, and AllowMultiple is left at its default of false, so a field can carry
	/// at most one instance of any one subclass.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public abstract class BOFAttribute : Attribute
	{
		#region Private Members

		private string m_keyName;
		private object m_keyValue;

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves KeyName and KeyValue null; the subclasses' key-less constructors chain here
		/// implicitly.
		/// </summary>
		protected BOFAttribute()
		{
		}

		/// <summary>
		/// keyValue is typed object, so any attribute-argument constant can be passed; for example,
		/// [BOFSimple("Kind", 3)] stores the boxed int 3.
		/// </summary>
		protected BOFAttribute(string keyName, object keyValue)
		{
			m_keyName = keyName;
			m_keyValue = keyValue;					
		}

		#endregion

		#region Public Properties

		public string KeyName { get {return m_keyName;} }
		public object KeyValue { get {return m_keyValue;} }

		#endregion
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class BOFKeyAttribute : Attribute
	{
		#region Private Members

		private string m_keyName;

		#endregion

		#region Constructors

		public BOFKeyAttribute(string keyName)
		{
			m_keyName = keyName;			
		}

		#endregion

		#region Public Properties

		public string KeyName { get {return m_keyName;} }	

		#endregion

	}

	[AttributeUsage(AttributeTargets.Field)]
	public class BOFSimpleAttribute : BOFAttribute
	{
		#region Private Members

		/// <summary>
		/// Stays null unless a constructor taking a Type is used.
		/// </summary>
		Type m_typeOverride;

		#endregion

		#region Constructors

		public BOFSimpleAttribute()
		{
		}

		public BOFSimpleAttribute(Type typeOverride)
		{
			m_typeOverride = typeOverride;
		}		

		public BOFSimpleAttribute(string keyName, object keyValue) : base(keyName, keyValue)
		{
		}

		public BOFSimpleAttribute(Type typeypeOverride, string keyName, object keyValue) : base(keyName, keyValue)
		{
			m_typeOverride = typeypeOverride;
		}

		#endregion

		#region Public Properties
		
		public Type TypeOverride {get{return m_typeOverride;}}	

		#endregion
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class BOFComplexAttribute : BOFAttribute
	{
		#region Constructors

		public BOFComplexAttribute()
		{
		}

		public BOFComplexAttribute(string keyName, object keyValue) : base(keyName, keyValue)
		{
		}
		#endregion
	}


	[AttributeUsage(AttributeTargets.Field)]
	public class BOFArrayAttribute : BOFAttribute
	{				        
        #region Private Members

		private Type m_type ;
		private Type m_counterType;

	
		#endregion

		#region Constructors

		/// <summary>
		/// Both types are required; no parameterless form exists, so every field marked this way
		/// must name an element type and a counter type.
		/// </summary>
		public BOFArrayAttribute(Type type, Type counterType)
		{
			m_type = type;
			m_counterType = counterType;
		}

		public BOFArrayAttribute(Type type, Type counterType, string keyName, object keyValue) : base(keyName, keyValue)
		{
			m_type = type;
			m_counterType = counterType;
		}
		#endregion


		#region Public Properties

		public Type Type {get{return m_type;}}
		public Type CounterType {get{return m_counterType;}}

		
		#endregion
        

	}

	[AttributeUsage(AttributeTargets.Field)]
	public class BOFStringAttribute : BOFAttribute
    {
        #region Private Members

        private Type m_counterType;

        #endregion 

		#region Constructors

		/// <summary>
		/// Only the counter type is stored here; KeyName and KeyValue stay null.
		/// </summary>
		public BOFStringAttribute(Type counterType)
		{			
			m_counterType = counterType;            
		}

		public BOFStringAttribute(string keyName, object keyValue, Type counterType) : base(keyName, keyValue)
		{
			m_counterType = counterType;            
		}

		#endregion
        
		#region Public Properties
        public Type CounterType { get { return m_counterType; } }
		#endregion
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class BOFByteArrayAttribute : BOFAttribute
	{
        #region Private Members
        private Type m_counterType;
        #endregion

		#region Constructors

		public BOFByteArrayAttribute(Type counterType)
		{	
			m_counterType = counterType;		
		}

		public BOFByteArrayAttribute(string keyName, object keyValue, Type counterType) : base(keyName, keyValue)
		{
			m_counterType = counterType;		
		}
		#endregion
        #region Public Properties
        public Type CounterType { get { return m_counterType; } }
        #endregion
    }

	/// <summary>
	/// Takes no arguments and derives from Attribute rather than BOFAttribute, so a reflection
	/// lookup for BOFAttribute will not return it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class BOFUnknownMessageAttribute : Attribute
	{
		#region Constructors
		public BOFUnknownMessageAttribute()
		{			
		}
		#endregion
	}

	#endregion


	#region BofAttributes object

	// This class represents an object which holds all of the bof attributes for a given field
	// It can hold either a single bofattribute (such as BOFSimpleAttribute) or a BOFUnknwonMessageAttribute
	// It also holds additional attributes taht may be appended
	public class BofAttributes
	{
		// attributes
		public BOFAttribute		m_BOField;
		/// <summary>
		/// All four fields are public and unset on construction, so a new instance holds nulls and
		/// false until a caller fills them.
		/// </summary>
		public bool				m_addThisFieldToKeys;
		public BOFKeyAttribute  m_theKeyAttribute;
		/// <summary>
		/// Stores a FieldInfo rather than an attribute, so it refers to the reflected field itself.
		/// </summary>
		public System.Reflection.FieldInfo m_unknownField; 
	}

	#endregion
}
