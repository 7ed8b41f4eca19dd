using System;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions; 
using SDKTYPELIBLib;




namespace LorraFen.ParameterReader
{
  /// <summary>
  /// Member of the comperssor workset. 
  /// </summary>
  /// 
  /// <remarks>
  /// Parameter will be readed from SDK and wrote in the output list. 
  /// </remarks>
	[ ComVisible(false) ]
	
  public class CReadParameter : CReadItem
  {
    /// <summary>
    /// The Value.
    /// </summary>
    private string        _sValueText = null;

    /// <summary>
    /// The Unit .
    /// </summary>
    private string        _sUnitText = null;

    /// <summary>
    /// The Availability.
    /// </summary>
    private bool          _bAvailability = false;

    /// <summary>
    /// The Variable i Enum type.
    /// </summary>
    private bool          _isEnum = false;

    /// <summary>
    /// The Enum Item type.
    /// </summary>
    private bool          _isBitEnum = false;

    /// <summary>
    /// The Value already got.
    /// </summary>
    private bool          _bGotValueUpdate = false;

    /// <summary>
    /// The Availability already got.
    /// </summary>
    private bool          _bGotAvailableUpdate = false;

    /// <summary>
    /// The variable type already got.
    /// </summary>
    private bool          _bGotTypeUpdate = false;

    /// <summary>
    /// The Unit already got.
    /// </summary>
    private bool          _bGotUnitUpdate = false;

    /// <summary>
    /// The format string already got.
    /// </summary>
    private bool          _bGotFormatStringUpdate = false;

    /// <summary>
    /// The read variable type from the SDK label module.
    /// </summary>
    private enumSDKVariableType        _enParType = 0;

    /// <summary>
    /// The read truth value from the SDK label module.
    /// </summary>
    private object         _objValue = null;

    /// <summary>
    /// The read format string from the SDK label module.
    /// </summary>
    private string        _sFormat = "";

    /// <summary>
    /// If the current member is in the global SDK staticlist converted in uniqueness.xml.
    /// </summary>
    private bool          _bIsNotUnique = false;
    
    /// <summary>
    /// The enum items string for EnumLabelUpdate.
    /// </summary>
    private string        _enumItems = string.Empty;

    /// <summary>
    /// The constructor with collecting all needed label ids.
    /// </summary>
    public CReadParameter(       string            sItemId
											,CWorkingInfo     workInfo
                      ,string           sModuleId
                      ,string           sLabelRef
											,CPRQueue         cprQueue)
		{
			// Working item: its value text is built from SDK attribute updates once StartObserver
			// has run.
			ItemId       = sItemId;
			WorkInfo     = workInfo;
			ModuleId     = sModuleId;
			LabelRef     = sLabelRef;
			Queue        = cprQueue;
      WorkingItem = true;

      // setup the uniqueness flag
      _bIsNotUnique = CNotUnique.IsNotUnique(ItemId);
    }

    /// <summary>
    /// Constructor to create a constant item via literal string value.
    /// </summary>
    public CReadParameter(string  sItemId, string sValueLiteral)
    {
      // Constant item: it holds a fixed literal text and never observes the SDK, so availability
      // is set up front.
      ItemId = sItemId;
      _sValueText = sValueLiteral;
      WorkingItem = false;
      _bGotAvailableUpdate = true;
      _bAvailability = true;

      SetConstantItem(sItemId);
    }

    /// <summary>
    /// The destructor.
    /// </summary>
    public override void Dispose()
    {
      if (!_bDisposed)
      {  
        base.Dispose();
      }
    }

    /// <summary>
    /// StartObserver register to all needed available informations.
    /// </summary>
    public override void StartObserver()
    {
      CheckDisposedStateThrowException();
      // Items listed as not unique never register observers, so they never receive attribute
      // updates from this class.
      if (false == CNotUnique.IsNotUnique(ItemId))
      {
        // Guard against registering the same observers twice when StartObserver is called again on
        // a running or finished item.
        if (!Done && !ObserverRunning)
        {
			    StartObserverBase();
          // Registers value, validity, type, units and print format; CheckDone waits for an update
          // from each of them before it reports Done.
          AddAttributeObserver(enumSDKStdAttributeObserver.StdAtrObsVALUE);									// 1
          AddAttributeObserver(enumSDKStdAttributeObserver.StdAtrObsVALIDITY);								// 14
          AddAttributeObserver(enumSDKStdAttributeObserver.StdAtrObsVARTYPE);								// 13
          AddAttributeObserver(enumSDKStdAttributeObserver.StdAtrObsUNITS);									// 3 
          AddAttributeObserver(enumSDKStdAttributeObserver.StdAtrObsPRINTFORMAT);						// 10
        }
      }
    }


    /// <summary>
    /// Set all update flags on default.
    /// Every member has a local update flag. 
    /// </summary>
    protected override void ResetUpdateMembers()
    {
      // Clears every cached text and received flag so a restarted item has to wait for a fresh
      // full set of updates before it can report Done again.
      _sValueText             = null;
      _sUnitText              = null;
      _bAvailability          = false;
      _isEnum                 = false;
      _isBitEnum              = false;
      _bGotValueUpdate        = false;
      _bGotAvailableUpdate    = false;
      _bGotTypeUpdate         = false;
      _bGotUnitUpdate         = false;
      _bGotFormatStringUpdate = false;
      // SDKVAR_NONE blocks UpdateValue until a real type update arrives.
      _enParType              = enumSDKVariableType.SDKVAR_SDKVAR_NONE;
      base.ResetUpdateMembers();
    }

    /// <summary>
    /// Restart the observer and update the label reference.
    /// </summary>
    public void RestartObserver(string sItemId)
    {
      CheckDisposedStateThrowException();
      StopObserver();
      // A label reference that followed the item id keeps following it; a label reference that was
      // set on its own is left alone.
      if (ItemId == LabelRef)
      {
        LabelRef = sItemId;
      }
      ItemId  = sItemId;
      // Reset must happen after StopObserver and before StartObserver, so updates from the old id
      // cannot mark the new one as received.
      ResetUpdateMembers();
      StartObserver();
    }

    /// <summary>
    /// Observer method take an update with changed value and type.
    /// </summary>
    public override void Update(enumSDKStdAttributeObserver enObserver, object newValue)
    {
      CheckDisposedStateThrowException();
      switch (enObserver)
      {
        case enumSDKStdAttributeObserver.StdAtrObsVALIDITY: // parameter validity
          GotAvailableUpdate(newValue);
          break;
        case enumSDKStdAttributeObserver.StdAtrObsVARTYPE:
          GotTypeUpdate(newValue);
          break;
        case enumSDKStdAttributeObserver.StdAtrObsVALUE:   // parameter value
          GotValueUpdate(newValue);
          break;
        case enumSDKStdAttributeObserver.StdAtrObsUNITS:    // parameter unit
          GotUnitUpdate(newValue);
          break;
        case enumSDKStdAttributeObserver.StdAtrObsPRINTFORMAT:
          GotFormatStringUpdate(newValue);
          break;
      }
    }

    /// <summary>
    /// This method ca be ovveride to set the update flags and modificate events base on Validity.
    /// </summary>
    protected override void UpdateActive()
    {
      // The item is active only when both the base validity and the SDK availability are true.
      Active = Validity && _bAvailability; // Apend _bAvailability to the Base Class Member Active && _pBAvailability.

      // check for done state.
      CheckDone();
    }

    /// <summary>
    /// Receive the availability update from SDK label module.
    /// </summary>
    private void GotAvailableUpdate(object newValue)
    {
      // HINT: it is not guaranteed that the update function will
      //       be called only if the availability would be changed.
      //        If the parameter is available once, it should be
      //       remain in the available state. 
      int iTestUpdate = 0;
      try
      {
        // A value that cannot be converted counts as 0, which means "not available", instead of
        // throwing.
        iTestUpdate = Convert.ToInt32(newValue);
      }
      catch (Exception)
      {
      }
      // Availability is ORed in and never cleared, so once true it stays true even when a later
      // update says 0.
      _bAvailability |= (0 != iTestUpdate);
      Active = Validity && _bAvailability;

      // set status 
      _bGotAvailableUpdate = true;

      // check for done state
      CheckDone();
    }

    /// <summary>
    /// Receive the value type update from SDK label module.
    /// </summary>
    private void GotTypeUpdate(object newValue)
    {
      bool bValueOK = true;
      uint uiObj = 0;
      try
      {
        // A type value that cannot be converted leaves the old type in place, but it still counts
        // as a received type update below.
        uiObj = Convert.ToUInt32(newValue);
      }
      catch
      {
        bValueOK = false;
      }
      if (bValueOK)
      {
        enumSDKVariableType enParType = (enumSDKVariableType)uiObj;
        // Only a changed type reclassifies the item and rebuilds the text; repeated identical type
        // updates do nothing.
        if (enParType != _enParType)
        {
          _enParType = enParType;

          if (enParType == enumSDKVariableType.SDKVAR_SDKVAR_ENUM ||
              enParType == enumSDKVariableType.SDKVAR_SDKVAR_ENUM_UINT8 ||
              enParType == enumSDKVariableType.SDKVAR_SDKVAR_ENUM_UINT16 ||
              enParType == enumSDKVariableType.SDKVAR_SDKVAR_ENUM_UINT32)
          {
            // The enum flags are only ever set here, never cleared, until ResetUpdateMembers runs.
            _isEnum = true;
          }
          else if (enParType == enumSDKVariableType.SDKVAR_SDKVAR_ENUM_BITS ||
                   enParType == enumSDKVariableType.SDKVAR_SDKVAR_ENUM_BITS_UINT8 ||
                   enParType == enumSDKVariableType.SDKVAR_SDKVAR_ENUM_BITS_UINT16 || 
                   enParType == enumSDKVariableType.SDKVAR_SDKVAR_ENUM_BITS_UINT32)
          {
            _isEnum = true;
            _isBitEnum = true;
          }

          // The type may arrive after the value, so the text is rebuilt now; for enums this starts
          // the enum label observer.
          UpdateValue();
        }
      }
      _bGotTypeUpdate = true;

      // check for done state
      CheckDone();
    }

    /// <summary>
    /// Convert the value object to int
    /// </summary> 
    private int EnumValueFromObjectValue()
    {
      int iVal = 0;
      try
      {
        // A value that cannot be converted gives enum index 0.
        iVal = Convert.ToInt32(_objValue);
      }
      catch (Exception)
      {
      }
      return iVal;
    }

    /// <summary>
    /// Got value update.
    /// </summary>
    private void GotValueUpdate(object newValue)
    {
      // take the new value
      _objValue = newValue;
      // Value text is built right away when the type is already known; otherwise it is built later
      // from GotTypeUpdate.
      _bGotValueUpdate = true;
      
      // check the enum flag
      if (_isEnum)
      {
        // create the value text representation.
        UpdateEnumValueText();
      }
      else
      {
        // create the value text representation.
        UpdateValue();
      }

      // check for done state
      CheckDone();
    }

    /// <summary>
    /// Got unit update.
    /// </summary>
    private void GotUnitUpdate(object newValue)
    {
      // convert the value
      _sUnitText = newValue.ToString();
      _bGotUnitUpdate = true;
      CheckDone();
    }
    
    /// <summary>
    /// Got format string update
    /// </summary>
    private void GotFormatStringUpdate(object newValue)
    {
      bool bValueOK = true;
      // Cleared first so a failed conversion leaves an empty format rather than the previous one.
      _sFormat = "";
      try
      {
        _sFormat = Convert.ToString(newValue);
      }
      catch
      {
        bValueOK = false;
      }
      if (bValueOK)
      {
        // Convert.ToString returns null for a null object; null is replaced with "" so later
        // length checks are safe.
        if (_sFormat == null)
        {
          _sFormat = "";
        }
        UpdateValue();
      }
      _bGotFormatStringUpdate = true;
      CheckDone();
    }

    /// <summary>
    /// Implementation of CReadItem.GotLabelText().
    /// </summary>
    protected override void GotLabelText()
    {
      CheckDisposedStateThrowException();
      CheckDone();
    }


    /// <summary>
    /// Override to create the enum text value.
    /// </summary>
    protected override void GotEnumText(string sEnumText)
    {
      _enumItems = sEnumText;
      UpdateEnumValueText();
      CheckDone();
    }

    /// <summary>
    /// This method create the enum text value corresponding to the enum items and the enum value.
    /// </summary>
    private void UpdateEnumValueText()
    {
      // Nothing is built until both the value and the enum label list have arrived, whichever
      // comes last.
      if (_isEnum && _bGotValueUpdate && GotEnumLabelUpdate)
      {
        // create the enumeration label lib.
        Hashtable enumItems = null;
        ParseEnumItems(_enumItems, out enumItems);
    
        StringBuilder sBuilder = new StringBuilder();

        if (_isBitEnum)
        {
          // update the dataset item with the corresponding enum text.
          UInt64 iVal = 0;
          try
          {
            // A value that cannot be converted gives 0, so the bit list comes out empty.
            iVal = Convert.ToUInt64(_objValue);
          }
          catch
          {
          }

          // now parse all enum items to create a combined enum string output
          UInt64 iMask = 1;
          bool bFirst = true;
          // Walks from bit 0 upward and clears each set bit, so the loop ends after the highest
          // set bit. Example: value 5 checks masks 1 and 4 and joins their labels with CRLF; a bit
          // with no label is skipped.
          while (0 != iVal)
          {
            if (0 != (iVal & iMask))
            {
              // remove this bit !
              iVal = iVal ^ iMask;
              
              // try to get this bit enum description
              string sValue = iMask.ToString();
              // Keys are decimal strings of the mask, matching the upper-cased index text stored
              // by ParseEnumItems.
              if (enumItems.ContainsKey(sValue))
              {
                // Create the carriage return:
                if (bFirst)
                {
                  bFirst = false;
                }
                else
                {
                  sBuilder.Append("\r\n");
                }
                // append this bit name 
                sBuilder.Append(enumItems[sValue].ToString());
              }
            }
            // now for the next run 
            iMask = iMask << 1;
          } // while (0 != iVal)
          // create the enum text
          _sValueText = sBuilder.ToString();
        } // if (_isBitEnum)
        else
        {
          // non bit enum.
          string sValue = _objValue.ToString();
          // When no label matches, the previous value text stays as it was.
          if (enumItems.ContainsKey(sValue))
          {
            // Take this enum text as the value text representation
            _sValueText = enumItems[sValue].ToString();
          }
        } // else
      } // if (_isEnum && _bGotValueUpdate && GotEnumLabelUpdate)
    }

    /// <summary>
    /// This method parse the enum labels to explode the enum item indices and enum item texts.
    /// Create a Hashlist for fast enum text lookup.
    /// </summary>
    private void ParseEnumItems(string strParse, out Hashtable enumItems)
    {
      // Format is "index=text|index=text". A "||" inside the text stands for a literal "|".
      // Example: "1=A||B|2=C" gives 1->"A|B" and 2->"C".
      enumItems = new Hashtable();
      try
      {
        while (0 < strParse.Length)
        {
          int iDoublePipe;
          // index is containt by "label" eg. "label=text"
          int iSignPos = strParse.IndexOf('=');
          // A missing "=", or one at position 0, ends parsing and keeps the entries found so far.
          if (0 < iSignPos)
          {
            string strIndex = strParse.Substring(0, iSignPos);
             
            bool bAppendFinished = false;
            int iStart = iSignPos;
            do
            {
              iDoublePipe = strParse.IndexOf('|', iStart);   
              // next condition --> found a double pipe
              if ((strParse.Length >= iDoublePipe + 2) && (strParse[iDoublePipe + 1] == '|'))
              {
                // remove char from string     
                strParse = strParse.Remove(iDoublePipe + 1, 1);
                // update the start point
                iStart = iDoublePipe + 1;
              }
              else
              {
            		// we found a single pipe
            		// this indicates that the enum string is parsed until now
            		bAppendFinished = true;
              }
            } while (false == bAppendFinished);
            
            string strName;
            // IndexOf returns -1 when no pipe is left, so the rest of the string is taken as the
            // last entry's text.
            if (0 < iDoublePipe)
            {
              strName = strParse.Substring(iSignPos + 1, iDoublePipe - iSignPos - 1);
              strParse = strParse.Substring(iDoublePipe + 1);
            }
            else
            {
              strName = strParse.Substring(iSignPos + 1);
              strParse = "";
            }
            strIndex = strIndex.ToUpper();
            // A duplicate index makes Hashtable.Add throw; the catch below swallows it, so later
            // entries are lost.
            enumItems.Add(strIndex, strName);
          } // if (0 < iSignPos)
          else
          {
            strParse = "";
          }
        } // while (0 < strParse.Length)
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Internal check function for all valid update and need labels updates.
    /// </summary>
    private void CheckDone()
    {
      // Done is raised only once; after that, any later update leaves the state unchanged.
      if (!Done)
      {
        // we must check, if the disposed state ir correct
        CheckDisposedStateThrowException();

        // if we do not have already produce an done event
        if (GotValidityUpdate)
        {
          // HINT: We must use the currect validity value.
          if (Validity)
          {
            // label is working over the SDK 
            // if we got all updates and the availability says true 
            // then this action is done
            if (_bGotAvailableUpdate &&
              _bAvailability &&
               _bGotValueUpdate &&
               _bGotUnitUpdate &&
               _bGotTypeUpdate &&
               _bGotFormatStringUpdate &&
               GotLabelUpdate &&
               (!_isEnum || GotEnumLabelUpdate))
            {
              Done = true;
            }
          }
          else
          {
            // HINT: GotAvailableUpdate is not needed in this case.
            // Label is working over the SDK
            // if we got all updates, the current validity says = false;
            // so we can say thats all we will get from the SDK
            // HINT: SW only: GotValueUpdate is needed, because in no some result or stack trace fail
            // no value was from the WODB!
            if (_bGotValueUpdate && 
                _bGotUnitUpdate && 
                _bGotTypeUpdate && 
                _bGotFormatStringUpdate &&
                GotLabelUpdate && 
                (!_isEnum || GotEnumLabelUpdate))
            {
              Done = true;
            }
            else if (_bIsNotUnique)
            {
              Done = true;
            }
          }

          // check the done flag and produce done event and done process event
          if (Done)
          {
            Done = true;
            // Progress is raised before Done, so listeners always see a progress event for each
            // finished item.
            RaiseOnProgress();
            RaiseOnDone();
          }
        }
      }
    }

    /// <summary>
    /// Update the BSTR value, if type, value and format string are got.
    /// </summary>
    private void UpdateValue()
    {
      if (null != _objValue)
      {
        // Text is built only when both a value and a type are present; a format update alone does
        // nothing.
        if (_bGotValueUpdate && enumSDKVariableType.SDKVAR_SDKVAR_NONE != _enParType)
        {
          // check the enum type
          if (_isEnum)
          {
            // start the enum label observer 
            StartEnumLabelObserver(EnumValueFromObjectValue());

          } // if (_isEnum)
          else
          {
            // local variables
            string sValue = "";
            string sLocalFormatString = _sFormat;

            // walk around for missed % char
            if (null != sLocalFormatString)
            {
              if (0 == sLocalFormatString.Length)
              {
                sLocalFormatString = null;
              }
              else
              {
                // A format without "%" gets one added in front, e.g. "5.2f" becomes "%5.2f". An
                // empty format means plain ToString.
                if (-1 == sLocalFormatString.IndexOf("%"))
                {
                  sLocalFormatString = "%" + sLocalFormatString;
                }
              }
            }

            switch (_enParType)
            {
              // switch off the parameter variable type 

              case enumSDKVariableType.SDKVAR_SDKVAR_INT32: // integer (W4)                                                    fall into the next case
              case enumSDKVariableType.SDKVAR_SDKVAR_INT16: // integer (W2)                             
              case enumSDKVariableType.SDKVAR_SDKVAR_INT8:  // integer (B1)                             
              case enumSDKVariableType.SDKVAR_SDKVAR_UINT32: // integer (W4)                             
              case enumSDKVariableType.SDKVAR_SDKVAR_UINT16: // integer (W2)                             
              case enumSDKVariableType.SDKVAR_SDKVAR_UINT8: // integer (B1)
              case enumSDKVariableType.SDKVAR_SDKVAR_INT64: // integer (W8)
              case enumSDKVariableType.SDKVAR_SDKVAR_UINT64: // integer (W7)
              case enumSDKVariableType.SDKVAR_SDKVAR_JAHR: // integer (W4) 
              // Raw type codes 24 to 26 are formatted as integers too.
              case (enumSDKVariableType)24:
              case (enumSDKVariableType)25:
              case (enumSDKVariableType)26:
                {
                  object objVal         = _objValue;
                  // casting for the missing 'long' type
                  if (enumSDKVariableType.SDKVAR_SDKVAR_JAHR == _enParType || enumSDKVariableType.SDKVAR_SDKVAR_UINT32 == _enParType)
                  {
                    // A signed Int32 is turned into uint for these types, so -1 prints as
                    // 4294967295 rather than negative.
                    if (_objValue.GetType() == typeof(Int32))
                    {
                      objVal = (uint)Convert.ToInt32(_objValue);
                    }
                  }
                  if (sLocalFormatString != null)
                  {
                    sValue = SingleSprintf(sLocalFormatString, objVal);
                  }
                  else
                  {
                    sValue = Convert.ToString(objVal);
                  } 
                } 
                break;
              /* switch off the current parameter type */
              case enumSDKVariableType.SDKVAR_SDKVAR_FLOAT: // 'float' value        
              case enumSDKVariableType.SDKVAR_SDKVAR_STRING: // string  ('\0'-terminated)
              case enumSDKVariableType.SDKVAR_SDKVAR_IP4: // IP-address V4                
              case enumSDKVariableType.SDKVAR_SDKVAR_APPLICATION_PROCESS_TITLE: // application process title
              case enumSDKVariableType.SDKVAR_SDKVAR_APPLICATION_RELEASE_tr8n: // application release for G9/modulhosting 
              case enumSDKVariableType.SDKVAR_SDKVAR_CHASSISTAG: // chassis tag                     
              case enumSDKVariableType.SDKVAR_SDKVAR_CHASSISVERBUNDTEXTTAG: // chassis Verbund text tag                  
              case enumSDKVariableType.SDKVAR_SDKVAR_RELEASE_VALUE: // release value
              case enumSDKVariableType.SDKVAR_SDKVAR_TAG: // tag 
              case enumSDKVariableType.SDKVAR_SDKVAR_COMPILE_TIME: // compile time of app software       
                if (sLocalFormatString != null)
                {
                  sValue = SingleSprintf(sLocalFormatString, _objValue);
                }
                else
                {
                  sValue = Convert.ToString(_objValue);
                }
                break;
              /* switch off the current parameter type */
              case enumSDKVariableType.SDKVAR_SDKVAR_DATE:// complexform DATE-value DD.MM.YYYY value as UINT32   
                {
                  // Packed date: byte 0 holds years since 1900, byte 1 the month, byte 2 the day.
                  // Example: 0x0F0376 prints as 15.03.2018.
                  long iVal = Convert.ToInt64(_objValue);
                  // use the DateTime format string
                  long iYear = (long)(((iVal >> 0x00) & 0xff) & 0xff) + (long)0x76c;
                  long iMonth = (long)(((iVal >> 0x08) & 0xff) & 0xff);
                  long iDay = (long)(((iVal >> 0x10) & 0xff) & 0xff);
                  sValue = SingleSprintf("%02d", iDay) + "." + SingleSprintf("%02d", iMonth) + "." + SingleSprintf("%04d", iYear);
                }
                break;
              case enumSDKVariableType.SDKVAR_SDKVAR_PASSWORD: // password (is output asterisks *) 
                {
                  // Only the length of the stored value is used; the text becomes that many
                  // asterisks.
                  int iVal = Convert.ToString(_objValue).Length;
                  string sLabel = "";
                  while (0 < iVal--)
                  {
                    sLabel += "*";
                  }
                  sValue = sLabel;
                }
                break;
              default :
                // Default conversion method
                sValue = Convert.ToString(_objValue);
                break;
            } // switch (_enParType)
            // remove leading space
            _sValueText = sValue.TrimStart(new char[]{});
          } // else
        }
      }
    }
    
    /// <summary>
    /// This method converts the given value by a C-printf style sprintf format to a string.
    /// It supports only one value to convert and does NOT support long types !
    /// </summary>
    /// <param name="format">The C-printf style format string.</param>
    /// <param name="val">The value to convert. This value must be a clear value !!</param>
    /// <returns>The converted string.</returns>
    private string SingleSprintf( string format, object val )
	{
		bool bMatch = false;
		string result = "";
		// The pattern is anchored, so a match splits into empty outer parts plus 8 groups, 10
		// entries in all. Any text around a single conversion fails the match and falls to the
		// fallback below.
		string [] matchResult = Regex.Split(format, @"^( *)%([ \-+0#]*)(\d*)(\.*)(\d*)([lhI64]*)(\w\w*)( *)$");
		if ( matchResult != null && matchResult.Length == 10 )	
		{
			bMatch= true;
			string before = matchResult[1];		// Whitespaces
			string flags = matchResult[2];		// Flags
			string width = matchResult[3];		// Min. Width
			string pointCol = matchResult[4];	// The Point needed between Min. Width and precision
			string precision = matchResult[5];	// Precision
			string length = matchResult[6];		// Length specifier but ignoring it
			string type = matchResult[7];		// Specifier
			string after = matchResult[8];		// Whitespaces

			switch (type.ToLower().Trim())
			{
				case "s":	// string
					string sValue = Convert.ToString( val );
					// Only the "-" left-align flag is carried into the .NET alignment; any other
					// flag is dropped for strings.
					if ( flags != "-" )
						flags = "";
					if ( width.Length > 0 )
						/* Justify Flag to format --> support via {} and \{} */
						result = String.Format( "{0," + flags + width + "}", sValue );
					else
						result = String.Format( "{0}", sValue );
					break;
				case "u":	// unsigned
					long iVal = Convert.ToInt64( val );
					if (iVal < 0) 
					{
						// Negative values are read as 32-bit two's complement, e.g. -1 becomes
						// 4294967295.
						iVal =  4294967296 + iVal;
					}
					val = iVal;
					goto case "i";
				case "i":	// integer
				case "d":
					long tempValue = Convert.ToInt64( val );
					if ( width.Length > 0 )
					{
						string sFlag = "";
						if (flags.IndexOf("-") >= 0)
							sFlag = "-";
						result = String.Format( "{0," + sFlag + width + "}", tempValue );
					}
					else
						result = String.Format( "{0}", tempValue );
					// The " " flag adds a blank before non-negative numbers only when there is no
					// width.
					if (width.Length == 0 && flags.IndexOf(" ") >= 0 && tempValue >= 0 )
						result = " " + result;
					
					// null padding
					if (flags.IndexOf("0") >= 0 && flags.IndexOf("-") < 0)
					{
						// Zero padding replaces the alignment blanks and then moves a minus sign
						// to the front, e.g. "   -5" width 5 becomes "-0005".
						result = result.Replace(" ", "0");
						if (result.IndexOf("-") > 0)
							result = "-" + result.Remove(result.IndexOf("-"), 1);
					}
					break;

				case "x": // hex
					long lValue = Convert.ToInt64( val );
					if ( width.Length > 0 )
					{
						string sFlag = "";
						if (flags.IndexOf("-") >= 0)
							sFlag = "-";
						// The case of the type letter is kept in the .NET hex format, so "%X"
						// gives uppercase digits.
						result = String.Format( "{0," + sFlag + width + ":" + type + "}", lValue );
					}
					else
						result = String.Format( "{0:" + type + "}", lValue );

					// Modifications for formatstrings like "%#0x" and "%#x"
					if (flags.IndexOf("#") >= 0 && lValue > 0)
					{
            // set 0x prefix
					  if (result.StartsWith("00"))
					  {
					    result = "0x" + result.Remove(0, 2);
					  }
            else if (result.StartsWith("0"))
            {
              result = "0x" + result.Remove(0, 1);
            }
            else if (!result.StartsWith(" "))
            {
              result = "0x" + result;
            }

						// walk around for possible space combinations left not replaced by string format (with %#0x)
            // --> but replaced to '0'
						int aposBlanc = result.LastIndexOf(" ");
						if (aposBlanc >= 0)
						{
							result = result.Remove(0, aposBlanc+1);
						}
            
            // place 0x to the beginning again        
						if (!result.StartsWith("0x"))
							result = "0x" + result;
						// Blanks are put back in front of the prefixed text to keep the padded
						// width.
						while( 1 < aposBlanc-- )
						{
							result = " " +result;
						}
						//wide convert to upper string (also 0x prefix)
						if (type == "X")
							result = result.ToUpper();
					}
					// null padding                             
					if (flags.IndexOf("0") >= 0 && flags.IndexOf("-") < 0)
					{
						result = result.Replace(" ", "0");						
					}
          break;
				case "e": // float
				case "f": // float
					double fValue = Convert.ToDouble( val );
					if (width.Length > 0)
						width = "," + width;
					// Precision maps directly onto the .NET format, e.g. "%8.2f" becomes
					// "{0,8:f2}".
					result = String.Format( "{0" + width + ":" + type + precision + "}", fValue);

					// Justify Flag to format
					if (flags.IndexOf("-") >= 0) 
					{
						// Left-align: the leading pad blanks are moved to the end.
						int nPos = result.LastIndexOf(" ");
						if(nPos >= 0)
						{
							result = result.Substring(nPos+1);
							while (nPos-- >= 0)
							{
								result = result + " ";
							}
						}
					}
					// Null Padding
					else if (flags.IndexOf("0") >= 0)
					{
						result = result.Replace(" ", "0");
						if (fValue < 0 && result.IndexOf("-") >= 0)
						{
							result = "-" + result.Remove(result.IndexOf("-"), 1);
						}
					}
					break;
				case "g":
				{
					// Whole-number types print as %d. Other types print both %f and %e, and the
					// shorter one is kept.
					val.GetType();
					if (
						(val.GetType() == Type.GetType("System.Int32")) ||
						(val.GetType() == Type.GetType("System.Int16")) ||
						(val.GetType() == Type.GetType("System.UInt32")) ||
						(val.GetType() == Type.GetType("System.UInt16"))
						)
					{
						String newformat = format.Replace("g","d");
						newformat = newformat.Replace("G","D");
						result = SingleSprintf(newformat, val);
					}
					else
					{
						// double or float
						String newformatf = format.Replace("g", "f");
						newformatf = newformatf.Replace("G", "F");
						string resultf = SingleSprintf(newformatf, val);
						
						String newformate = format.Replace("g", "e");
						newformate = newformate.Replace("G", "E");
						result = SingleSprintf(newformate, val);
						if (result.Length > resultf.Length)
							result = resultf;
					}
				}
					break;
				default:
					bMatch = false;
					break;
			}

			if (bMatch)
			{
				result = before + result + after;
			}
		}

		if (!bMatch)
		{
			// Fallback text shows the raw value and the format that was not recognised.
			result = val.ToString() + " (format?(" + format + ")";
		}

		return result;
	}

    /// <summary>
    /// The value text.
    /// </summary>
    public string ValueText
    {
      get
      {
        CheckDisposedStateThrowException();
        return _sValueText;
      }
    }

    /// <summary>
    /// The unit text.
    /// </summary>
    public string UnitText
    {
      get
      {
        CheckDisposedStateThrowException();
        return _sUnitText;
      }
    }
  } // public class CReadParameter : CReadItem
}
