namespace Pelmevia.NorlaNor
{
  using System;
  using System.Collections;
  using System.Xml; 
  using System.Xml.Serialization; 

  /// <summary>
  /// Top-level class for class serialization. For this, we'll actually just have 2 child nodes at this level. Nodes will SERIALIZE AND DESERIALIZE in the
  /// order they appear here. Look at where "Fields" appears in the class -- if you move that above Properties, then our serializations will
  /// also have to be modified. Otherwise the structure will have fields appearing above properties!! Not good!!!!
  ///   </summary>
  [System.Xml.Serialization.XmlRoot("PE_File")]
  public class PE_File
  {
    /// <summary>
    /// Both collections start empty so a freshly constructed file serializes with empty PE_PropList
    /// and PE_FieldList elements instead of omitting them.
    /// </summary>
    private PE_PropList  element_props  = new PE_PropList();
    private PE_FieldList element_fields = new PE_FieldList();

    /// <summary>
    /// Property class derives from COLLECTION Base 
    /// </summary>
    [System.Xml.Serialization.XmlArrayItem("PE_Prop", typeof(PE_Prop))]
    [System.Xml.Serialization.XmlArray("PE_PropList")]
    public PE_PropList Properties
    {
      // The setter exists so XmlSerializer can assign the list; replacing it swaps the whole
      // collection, index map included.
      get { return element_props;  }
      set { element_props = value; }
    }

    /// <summary>
    /// Field class derives from COLLECTION Base 
    /// </summary>
    [System.Xml.Serialization.XmlArrayItem("PE_Field", typeof(PE_Field))]
    [System.Xml.Serialization.XmlArray("PE_FieldList")]
    public  PE_FieldList Fields
    {
      get { return element_fields;  }
      set { element_fields = value; }
    }
	}

  /// <summary> 
  /// Collection of PE_Prop
  /// </summary> 

  [Serializable] 
  public class PE_PropList : System.Collections.CollectionBase 
  { 
    // Use a hash table so we can quickly see if a property exists w/ a given name. Maps a property NAME
    // to a particular index in the list.
    private Hashtable m_htPropIndex = new Hashtable();

    // Property identifiers; each maps to one of the property name constants below.
    public enum PEProperties
    {
      Unknown,
      ExportName,
      FileExtension,
      HasHeaderRow,
      UID,
      SysPayrollCode,
      Separator,
      FixedWidth,
      FixedWidthFill,
      DefaultFiller,
      FieldName,
      FieldCaption,
      FieldIsNewLine,
      UI_EnableCompanyID,
      UI_EnablePayrollFile,

      /// <summary>
      /// The enum numbering is not persisted, only the PROP_ strings are, so members can be
      /// inserted here without breaking saved files; keep each member paired with its constant in
      /// both conversion methods.
      /// </summary>
      PPHoursIncludeAbsence,
      NumberOfAbsencesPerLine,
      BlankOutOnNewLine,
      BlankOutFillChar, 
      FixedWidth1,
      FixedWidthFill1, 
      FixedWidth2, 
      FixedWidthFill2, 

      FieldPosInSequence,
      FieldFixedValue
    }
    
    /// <summary>
    /// Constants - these are the property names that get stored in the XML file.
    /// IMPORTANT: BECAUSE THEY ARE PERSISTENT BETWEEN SESSION, DO NOT CHANGE ANY OF THE TEXT,
    /// AS IT WILL CAUSE DATA COMPATIBILITY ISSUES.
    /// </summary>
    public const string PROP_ExportName             = "ExportName";
    /// <summary>
    /// These strings are compared exactly with the Name elements in saved XML, so changing one
    /// makes existing files read that property as absent.
    /// </summary>
    public const string PROP_FileExtension          = "FileExtension";
    public const string PROP_HasHeaderRow           = "HasHeaderRow";
    public const string PROP_UID                    = "UID";
    public const string PROP_SysPayrollCode         = "SysPayrollCode";

    //
    // Field format properties
    //
    public const string PROP_Separator              = "Separator";
    public const string PROP_FixedWidth             = "FixedWidth";
    public const string PROP_FixedWidthFill         = "FixedWidthFill";
    public const string PROP_DefaultFiller          = "DefaultFiller";
    public const string PROP_FieldName              = "FieldName";
    public const string PROP_FieldCaption           = "FieldCaption";
    public const string PROP_FieldIsNewLine         = "FieldIsNewLine";
    public const string PROP_UI_EnableCompanyID     = "UI_EnableCompanyID";
    public const string PROP_UI_EnablePayrollFile   = "UI_EnablePayrollFile";

    public const string PROP_PPHoursIncludeAbsence  = "PPHoursIncludeAbsence";
    public const string PROP_NumberOfAbsencesPerLine= "NumberOfAbsencesPerLine"; 
    public const string PROP_BlankOutOnNewLine      = "BlankOutOnNewLine";
    public const string PROP_BlankOutFillChar       = "BlankOutFillChar";
    public const string PROP_FixedWidth1            = "FixedWidth1";
    public const string PROP_FixedWidthFill1        = "FixedWidthFill1";
    public const string PROP_FixedWidth2            = "FixedWidth2";
    public const string PROP_FixedWidthFill2        = "FixedWidthFill2";
    public const string PROP_FieldPosInSequence     = "FieldPosInSequence";
    public const string PROP_FieldFixedValue        = "FieldFixedValue";

    /// <summary>
    /// Convert from property strings (the ones in const) to PE enum, above. Make these two things not so at odds, and
    /// this allows us to keep the needed consts public.
    /// </summary>
    /// <param name="sProp"></param>
    /// <returns></returns>
    static  public PEProperties PEPropertyFromString(string sProp)
    {
      // Any name not in the list below, including null or a name with different case, comes back
      // as Unknown rather than throwing.
      PEProperties pep = PEProperties.Unknown;
      switch(sProp)
      {
        case PROP_ExportName: 
          pep = PEProperties.ExportName;
          break;

        case PROP_FileExtension: 
          pep = PEProperties.FileExtension;
          break;

        case PROP_HasHeaderRow: 
          pep = PEProperties.HasHeaderRow;
          break;

        case PROP_UID: 
          pep = PEProperties.UID;
          break;

        case PROP_SysPayrollCode: 
          pep = PEProperties.SysPayrollCode;
          break;

        case PROP_Separator: 
          pep = PEProperties.Separator;
          break;

        case PROP_FixedWidth: 
          pep = PEProperties.FixedWidth;
          break;

        case PROP_FixedWidthFill: 
          pep = PEProperties.FixedWidthFill; 
          break;

        case PROP_DefaultFiller: 
          pep = PEProperties.DefaultFiller; 
          break;

        case PROP_FieldName: 
          pep = PEProperties.FieldName; 
          break;

        case PROP_FieldCaption:
          pep = PEProperties.FieldCaption; 
          break;

        case PROP_FieldIsNewLine:
          pep = PEProperties.FieldIsNewLine; 
          break;

        case PROP_UI_EnableCompanyID:
          pep = PEProperties.UI_EnableCompanyID; 
          break;

        case PROP_UI_EnablePayrollFile:
          pep = PEProperties.UI_EnablePayrollFile; 
          break;

        case PROP_PPHoursIncludeAbsence:
          pep = PEProperties.PPHoursIncludeAbsence;
          break;

        case PROP_NumberOfAbsencesPerLine:
          pep = PEProperties.NumberOfAbsencesPerLine;
          break;

        case PROP_BlankOutOnNewLine: 
          pep = PEProperties.BlankOutOnNewLine; 
          break; 

        case PROP_BlankOutFillChar: 
          pep = PEProperties.BlankOutFillChar; 
          break;

        case PROP_FixedWidth1:
          pep = PEProperties.FixedWidth1;
          break;

        case PROP_FixedWidthFill1:
          pep = PEProperties.FixedWidthFill1; 
          break;

        case PROP_FixedWidth2:
          pep = PEProperties.FixedWidth2;
          break;

        case PROP_FixedWidthFill2:
          pep = PEProperties.FixedWidthFill2; 
          break;

        case PROP_FieldPosInSequence:
          pep = PEProperties.FieldPosInSequence; 
          break;

        case PROP_FieldFixedValue:
          pep = PEProperties.FieldFixedValue; 
          break;
      }

      return pep;
    }
    static public string StringFromPEProperty(PEProperties pep)
    {
      // Unknown and any enum value without a case return the empty string; a new enum member needs
      // a case here and in PEPropertyFromString, or it silently maps to "".
      string sProp = "";
      switch(pep)
      {
        case PEProperties.ExportName: 
          sProp = PROP_ExportName;
          break;

        case PEProperties.FileExtension: 
          sProp = PROP_FileExtension;
          break;

        case PEProperties.HasHeaderRow: 
          sProp = PROP_HasHeaderRow;
          break;

        case PEProperties.UID: 
          sProp = PROP_UID;
          break;

        case PEProperties.SysPayrollCode: 
          sProp = PROP_SysPayrollCode;
          break;


        case PEProperties.Separator: 
          sProp = PROP_Separator;
          break;

        case PEProperties.FixedWidth: 
          sProp = PROP_FixedWidth;
          break;

        case PEProperties.FixedWidthFill: 
          sProp = PROP_FixedWidthFill;
          break;

        case PEProperties.DefaultFiller: 
          sProp = PROP_DefaultFiller;
          break;

        case PEProperties.FieldName: 
          sProp = PROP_FieldName;
          break;

        case PEProperties.FieldCaption:
          sProp = PROP_FieldCaption; 
          break;

        case PEProperties.FieldIsNewLine:
          sProp = PROP_FieldIsNewLine;
          break;

        case PEProperties.UI_EnableCompanyID:
          sProp = PROP_UI_EnableCompanyID; 
          break;

        case PEProperties.UI_EnablePayrollFile:
          sProp = PROP_UI_EnablePayrollFile; 
          break;

        case PEProperties.PPHoursIncludeAbsence:
          sProp = PROP_PPHoursIncludeAbsence;
          break;

        case PEProperties.NumberOfAbsencesPerLine:
          sProp = PROP_NumberOfAbsencesPerLine;
          break;

        case PEProperties.BlankOutOnNewLine:
          sProp = PROP_BlankOutOnNewLine; 
          break;

        case PEProperties.BlankOutFillChar: 
          sProp = PROP_BlankOutFillChar; 
          break;

        case PEProperties.FixedWidth1:
          sProp = PROP_FixedWidth1;
          break;

        case PEProperties.FixedWidthFill1:
          sProp = PROP_FixedWidthFill1; 
          break;

        case PEProperties.FixedWidth2:
          sProp = PROP_FixedWidth2;
          break;

        case PEProperties.FixedWidthFill2:
          sProp = PROP_FixedWidthFill2; 
          break;

        case PEProperties.FieldPosInSequence:
          sProp = PROP_FieldPosInSequence; 
          break;

        case PEProperties.FieldFixedValue:
          sProp = PROP_FieldFixedValue; 
          break;

        case PEProperties.Unknown:
          break;
      }

      return sProp;
    }

    /// <summary>
    /// Allows checking to see if a given property is defined. More efficient than accessing the property,
    /// because we simply check for the existence of the string key in the associated hashtable.
    /// </summary>
    /// <param name="props"></param>
    /// <returns></returns>
    public bool HasProperty(PEProperties props)
    {
      // Lookup is by the persisted name string, not by the enum, so this works only for properties
      // whose Name matches one of the PROP_ constants exactly, including case.
      string sName = PE_PropList.StringFromPEProperty(props);
      return m_htPropIndex.ContainsKey(sName);
    }

    /// <summary>
    /// Access to property values by property identifier.
    /// </summary>
    public string this[PEProperties props]
    {
      get 
      {
        // A property that is absent reads as an empty string, so callers cannot tell a missing
        // property from one stored with an empty value; use HasProperty for that.
        string sName = PE_PropList.StringFromPEProperty(props);
        if(m_htPropIndex.ContainsKey(sName))
        {
          // The index comes from m_htPropIndex, which Add fills and removals rebuild; a list
          // deserialized without going through Add, or an entry replaced through the base
          // collection, leaves this index pointing at the wrong entry.
          int nIndex = (int)m_htPropIndex[sName];
          PE_Prop pep = (PE_Prop)List[nIndex];

          // Value may be null here if the entry was built with the parameterless constructor and
          // never given a value.
          return pep.Value;
        }
        else
          return "";
      }

      set 
      {
        // Unknown maps to the empty string, so setting PEProperties.Unknown stores a property
        // named "" and a later get of Unknown returns its value.
        string sName = PE_PropList.StringFromPEProperty(props);
        if(m_htPropIndex.ContainsKey(sName))
        {
          int nIndex = (int)m_htPropIndex[sName];
          PE_Prop pep = (PE_Prop)List[nIndex];
          pep.Value = value;
        }
        else
        {
          // A missing property is appended rather than rejected, so setting any known key always
          // leaves exactly one entry for it in the list.
          this.Add(sName, value);
        }
      }
    }

    //
    // Standard collection pattern
    //
    public PE_Prop this[int index] 
    { 
      get
      { 
        return((PE_Prop)List[index]); 
      }

      set
      { 
        // Replacing an entry by position does not update m_htPropIndex, so a new entry with a
        // different Name is not found by name, and the old name still resolves to this slot.
        List[index] = value;
      }
    }

    public int Add(PE_Prop value) 
    {
      int nResult = List.Add(value);
      // Hashtable.Add throws ArgumentException on a duplicate key, so adding a second property
      // with the same name fails after List.Add has already stored it; the list then holds one
      // more entry than the index map. A null Name throws ArgumentNullException the same way.
      m_htPropIndex.Add(value.Name, nResult); // "Name" literal should match with what you find in the XML file for property Names

      return nResult; 
    }

    /// <summary>
    /// Extra add method that allows users to add a new property using a string name
    /// for the property, and a string for the value of the property.
    /// </summary>
    /// <param name="sName"></param>
    /// <param name="sVal"></param>
    /// <returns></returns>
    public int Add(string sName, string sVal) 
    { 
      // Goes through Add(PE_Prop), so the same duplicate-name rule applies.
      return Add(new PE_Prop(sName, sVal));
    }

    protected override void OnClearComplete()
    {
      m_htPropIndex.Clear();
    }

    protected override void OnRemoveComplete(int index, object value)
    {
      RebuildIndex();
    }

    private void RebuildIndex()
    {
      m_htPropIndex.Clear();
      for(int i = 0; i < List.Count; i++)
      {
        string sName = ((PE_Prop)List[i]).Name;
        if(sName != null && !m_htPropIndex.ContainsKey(sName))
          m_htPropIndex.Add(sName, i);
      }
    }
  } 

  ///////////////////////////////////////////////////////////////////////////////////////////////
  /// <summary> 
  /// Individual properties. Property name must be same as what's in the internal hashtable
  /// for a given class. Suggest you provide a public PROP_NAME accessor in the parent object
  /// to ensure that doesn't happen (ie, let users access properties through a public constant)
  /// rather than use a string literal.
  /// </summary> 
  [Serializable]
  public class PE_Prop
  {
    private string m_sName = null;
    private string m_sValue = null;

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to rebuild entries on load; both
    /// members stay null until set.
    /// </summary>
    public PE_Prop() {}

    public PE_Prop(string sName, string sVal) 
    { 
      this.Name = sName; 
      this.Value = sVal;
    }

    /// <summary>
    /// Must be same string as the constant associated with a given 
    /// property type in PE_PropList, or addressableproperties won't work.
    /// </summary> 
    [System.Xml.Serialization.XmlElement("Name")]
    public string Name
    {
      get
      {
        return m_sName;
      }

      set
      {
        m_sName = value;
      }
    }

    /// <summary>
    /// [Value] -- The actual text value of the property. TT value is defined as a string.
    /// </summary>
    [System.Xml.Serialization.XmlElement("Value")]
    public string Value
    {
      get
      {
        return m_sValue;
      }

      set
      {
        m_sValue = value;
      }
    }
  }
}
