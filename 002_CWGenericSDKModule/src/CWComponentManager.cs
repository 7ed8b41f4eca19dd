#region using
using System;
using System.Collections;
using SDKTYPELIBLib;     
#endregion



namespace CWGenericSDKModule
{
    //! \brief Description for CWComponentManager.
    //!
    //! This class is the standard implementation of the interface IXPComponentManager.
    //! The componentmanager will be instantiated by the SDKs from this class. 
    //! The SDK will call all members from IXPComponentManager just passing the information.

    public class CWComponentManager : IXPComponentManager
    {
        #region variables
        System.Collections.Hashtable _Components = null;

        SDKTYPELIBLib.ISDKManager _SDKManager = null;
        SDKTYPELIBLib.ISDKLabelModule _SDKLabelModule = null;
        string _strCurrentLangID = "en";
        #endregion

        #region constructor
        public CWComponentManager()
        {
            _Components = new System.Collections.Hashtable();
        }

        //
        //! \brief Adds a new component into internal list.
        //! \param strComponentName A name for the component. This name is key into the collection of components. 
        //! \param pNewComponent
        //
        public bool AddComponent(string strComponentName, 
            IXPComponent pNewComponent)
        {
            bool bResult = false;

            if (false == _Components.Contains(strComponentName)) 
            {
                _Components.Add(strComponentName, pNewComponent);
                bResult = pNewComponent.Initialize(this, _SDKManager, _SDKLabelModule, _strCurrentLangID);
            }

            return bResult;
        }
        #endregion

        #region Implementation of IXPComponentManager
        //
        //! \param strComponentName
        //! \brief Removes a existing component from a internal list.
        //
        public bool RemoveComponent(string strComponentName)
        {
            bool bResult = false;

            if (true == _Components.Contains(strComponentName)) 
            {
                IXPComponent pComponent = (IXPComponent)_Components[strComponentName];
                pComponent.Release();
                _Components.Remove(strComponentName);
                bResult = true;
            }

            return bResult;
        }

        //
        //! \brief Retrieves a component from a internal list.
        //! \param strComponentName The name of the component which we have been added with addComponent() 
        //
        public IXPComponent GetComponent(string strComponentName)
        {
            IXPComponent pComponent = null;

            if (true == _Components.Contains(strComponentName)) 
            {
                pComponent = (IXPComponent) _Components[strComponentName];
            }
            return pComponent;
        }

        //
        //! \brief Used to initialize this ComponentManager.
        //! This method has to be called by the SDK to initialize the ComponentManager.
        //! Not calling this method is a severe error.
        //
        public bool Initialize(SDKTYPELIBLib.ISDKManager pManager, SDKTYPELIBLib.ISDKLabelModule pLabelModule, string strLangID)
        {
            _SDKManager = pManager;
            _SDKLabelModule = pLabelModule;
            _strCurrentLangID = strLangID;
            return true;
        }

        //
        //! \brief Used to release this ComponentManager.
        //! This method needs to be called by the SDK when the manager is no longer needed.
        //! its calling shuts downs all remaining components still existing.
        public void Release()
        {
            // create a copy to prevent removal errors within iteration operations
            System.Collections.Hashtable NewTmpHashTable = (_Components.Clone()) as System.Collections.Hashtable;
            if (NewTmpHashTable != null)
            {
                foreach (System.Collections.DictionaryEntry de in NewTmpHashTable)
                {
                    IXPComponent pComponent = (IXPComponent) de.Value;
                    pComponent.Release();
                }
                NewTmpHashTable.Clear();
                NewTmpHashTable = null;
            }
            _Components.Clear();
            _SDKManager = null;
            _SDKLabelModule = null;
        }

        //
        //! \brief Used to inform all components about language change.
        //! This function has to be called by the SDK when the language has changed.
        //
        public virtual void OnLanguageIDChange(string strLangID)
        {
            _strCurrentLangID = strLangID;
            // create a copy to prevent removal errors within iteration operations
            System.Collections.Hashtable NewTmpHashTable = (_Components.Clone()) as System.Collections.Hashtable;
            if( NewTmpHashTable  != null )
            {
                foreach (System.Collections.DictionaryEntry de in NewTmpHashTable)
                {
                    IXPComponent pComponent = (IXPComponent) de.Value;
                    pComponent.OnLanguageIDChange(strLangID);
                }
                NewTmpHashTable.Clear();
                NewTmpHashTable = null;
            }
        }
        #endregion
    }
}
