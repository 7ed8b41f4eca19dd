/*
 * Keeps a registry of named IXPComponent objects and hands each of them the shared SDK manager,
 * label module and language ID. Initialize only stores these shared values. AddComponent passes
 * whatever is stored at that moment to each new component, so components added before Initialize
 * receive nulls and "en". OnLanguageIDChange forwards a new language to every registered
 * component. Release releases each component, empties the registry and clears the shared
 * references.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SDKTYPELIBLib;
using CWBasicTypes;

namespace CWGenericSDKModule
{
    public class CWComponentManager : IXPComponentManager
    {
        /// <summary>
        /// Keyed by component name, using case-sensitive string equality.
        /// </summary>
        private System.Collections.Hashtable _Components = null;

        private ISDKManager _SDKManager = null;
        private ISDKLabelModule _SDKLabelModule = null;
		private string _strCurrentLangID = "en";

        public CWComponentManager()
        {
            _Components = new Hashtable();
        }

        public bool AddComponent(string strComponentName, IXPComponent pNewComponent)
        {
            bool Result = false;

            // A duplicate name returns false: the new component is neither stored nor initialized,
            // and the existing entry stays.
            if (!_Components.Contains(strComponentName))
            {
                // The component is stored before Initialize runs, so it stays registered even when
                // Initialize returns false.
                _Components.Add(strComponentName, pNewComponent);
                Result = pNewComponent.Initialize(this, _SDKManager, _SDKLabelModule, _strCurrentLangID);
            }

            return Result;
        }

        public bool RemoveComponent(string strComponentName)
        {
            bool Result = false;

            if (_Components.Contains(strComponentName))
            {
                IXPComponent IPXComponent = (IXPComponent)_Components[strComponentName];
                // The component is released before its entry is removed, so an exception from
                // Release leaves it registered.
                IPXComponent.Release();
                _Components.Remove(strComponentName);

                Result = true;
            }

            return Result;
        }

        public IXPComponent GetComponent(string strComponentName)
        {
            IXPComponent Result = null;

            if (_Components.Contains(strComponentName))
            {
                Result = (IXPComponent)_Components[strComponentName];
            }

            return Result;
        }

        public bool Initialize(ISDKManager pManager, ISDKLabelModule pLabelModule, string strLangID)
        {
            _SDKManager = pManager;
            _SDKLabelModule = pLabelModule;
            _strCurrentLangID = strLangID;

            return true;
        }

        public void Release()
        {
            // Enumerating a shallow copy lets a component call RemoveComponent from its Release
            // without changing the table being enumerated. Changing it would make the enumerator
            // throw InvalidOperationException.
            Hashtable Component = _Components.Clone() as Hashtable;

            if (Component !=null)
            {
                IXPComponent pIXPComponent;
                foreach (DictionaryEntry pair in Component)
                {
                    pIXPComponent = (IXPComponent)pair.Value;
                    pIXPComponent.Release();                                        
                }

                Component.Clear();
                Component = null;
            }
            _Components.Clear();

            // Components added after this get null manager and label module until Initialize is
            // called again. The language ID is kept.
            _SDKManager = null;
            _SDKLabelModule = null;
        }

        public virtual void OnLanguageIDChange(string strLangID)
        {
            // The ID is stored first so that components added later start with the new language
            // too.
            _strCurrentLangID = strLangID;

            Hashtable Component = _Components.Clone() as Hashtable;

            if (Component != null)
            {
                IXPComponent pIXPComponent;
                foreach (DictionaryEntry pair in Component)
                {
                    pIXPComponent = (IXPComponent)pair.Value;
                    pIXPComponent.OnLanguageIDChange(strLangID);
                }

                Component.Clear();
                Component = null;
            }
        }
    }
}
