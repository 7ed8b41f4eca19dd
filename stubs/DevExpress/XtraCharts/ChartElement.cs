// Stand-in for the DevExpress.XtraCharts element model that 011 builds on: ChartElement, its named
// and collection bases, the chart itself and the localizer. Written from 011's callers; plain
// behaviour only (owner chain, list-backed collections, Assign/Clone).
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	[AttributeUsage(AttributeTargets.All)]
	public sealed class NonTestablePropertyAttribute : Attribute {
	}

	public abstract class ChartElement : ICloneable {
		ChartElement owner;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ChartElement Owner { get { return owner; } internal set { owner = value; } }
		/// <summary>
		/// Elements are loaded by the designer; the stand-in has no loading phase.
		/// </summary>
		protected internal bool Loading { get { return false; } }

		protected ChartElement() {
		}
		protected ChartElement(ChartElement owner) {
			this.owner = owner;
		}
		internal void SetOwner(ChartElement owner) {
			this.owner = owner;
		}
		/// <summary>
		/// Changing and Changed pass the notification up the owner chain.
		/// </summary>
		protected internal virtual void Changing() {
			if(owner != null)
				owner.Changing();
		}
		protected internal virtual void Changed() {
			if(owner != null)
				owner.Changed();
		}
		protected internal virtual bool ShouldSerialize() {
			return false;
		}
		protected internal virtual void OnEndLoading() {
		}
		protected virtual ChartElement CreateObjectForClone() {
			return (ChartElement)Activator.CreateInstance(GetType(), true);
		}
		public virtual void Assign(ChartElement obj) {
		}
		public virtual object Clone() {
			ChartElement element = CreateObjectForClone();
			element.Assign(this);
			return element;
		}
	}

	public abstract class ChartElementNamed : ChartElement {
		string name;
		public string Name {
			get { return name; }
			set {
				if(value == name)
					return;
				Changing();
				name = value;
				Changed();
			}
		}
		protected ChartElementNamed() : this(string.Empty) {
		}
		protected ChartElementNamed(string name) {
			this.name = name;
		}
		protected ChartElementNamed(string name, ChartElement owner) : base(owner) {
			this.name = name;
		}
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			ChartElementNamed element = obj as ChartElementNamed;
			if(element != null)
				name = element.name;
		}
	}

	/// <summary>
	/// A list of chart elements that takes ownership of what is added and reports changes to its
	/// owner.
	/// </summary>
	public abstract class ChartCollectionBase : CollectionBase {
		ChartElement owner;
		protected ChartElement Owner { get { return owner; } set { owner = value; } }
		protected ChartCollectionBase() {
		}
		protected ChartCollectionBase(ChartElement owner) {
			this.owner = owner;
		}
		protected virtual void Changing() {
			if(owner != null)
				owner.Changing();
		}
		protected virtual void Changed() {
			if(owner != null)
				owner.Changed();
		}
		protected virtual void TestItem(ChartElement item) {
		}
		protected int Add(ChartElement item) {
			TestItem(item);
			Changing();
			item.SetOwner(owner);
			int index = InnerList.Add(item);
			Changed();
			return index;
		}
		protected void AddRange(ICollection items) {
			Changing();
			foreach(ChartElement item in items) {
				TestItem(item);
				item.SetOwner(owner);
				InnerList.Add(item);
			}
			Changed();
		}
		public void Remove(ChartElement item) {
			if(!InnerList.Contains(item))
				return;
			Changing();
			InnerList.Remove(item);
			item.SetOwner(null);
			Changed();
		}
		protected bool Contains(ChartElement item) {
			return InnerList.Contains(item);
		}
		public int IndexOf(ChartElement item) {
			return InnerList.IndexOf(item);
		}
		public void Swap(int index1, int index2) {
			Changing();
			object item = InnerList[index1];
			InnerList[index1] = InnerList[index2];
			InnerList[index2] = item;
			Changed();
		}
	}
}

namespace DevExpress.XtraCharts.Localization {
	/// <summary>
	/// The real strings are not part of the fragment; each id reads as its own name.
	/// </summary>
	public static class ChartLocalizer {
		public static string GetString(ChartStringId id) {
			return id.ToString();
		}
	}
}
