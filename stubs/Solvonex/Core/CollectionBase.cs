// Stand-in for Solvonex.Classes.CollectionBase: the base of the library's typed collections.
using System.Collections;
using Solvonex.Interfaces;

namespace Solvonex.Classes
{
    public abstract class CollectionBase : ICollection
    {
        private ArrayList m_InnerList = new ArrayList();
        private IComponentBase m_ComponentBase;
        private bool m_AllowEdit;

        protected CollectionBase(IComponentBase componentBase)
        {
            m_ComponentBase = componentBase;
        }

        public IComponentBase ComponentBase { get { return m_ComponentBase; } }

        /// <summary>When false, List is read-only for the typed wrappers.</summary>
        public bool AllowEdit
        {
            get { return m_AllowEdit; }
            set { m_AllowEdit = value; }
        }

        protected ArrayList InnerList { get { return m_InnerList; } }

        protected IList List { get { return m_AllowEdit ? (IList)m_InnerList : ArrayList.ReadOnly(m_InnerList); } }

        public int Count { get { return m_InnerList.Count; } }

        public void Clear()
        {
            m_InnerList.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return m_InnerList.GetEnumerator();
        }

        void ICollection.CopyTo(System.Array array, int index)
        {
            m_InnerList.CopyTo(array, index);
        }

        bool ICollection.IsSynchronized { get { return false; } }

        object ICollection.SyncRoot { get { return m_InnerList.SyncRoot; } }
    }
}
