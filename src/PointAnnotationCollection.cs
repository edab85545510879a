using System;
using System.Collections;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// Brings about the collection of <see cref="PointAnnotation"/>.
	/// </summary>
	[XmlRoot("PointAnnotationCollection", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class PointAnnotationCollection : ICloneable
	{
		#region Memento
		/// <summary>
		/// The memento of the PointAnnotationCollection.
		/// </summary>
		public class Memento
		{
			#region Private Fields
			/// <summary>
			/// The per-item mementos are stored in item order. Equals compares them position by
			/// position, so reordering the items counts as a change.
			/// </summary>
			private ArrayList mementoes;
			#endregion

			#region constructor and Memorize
			/// <summary>
			/// Initializes a new instance of the <see cref="Memento"/> class.
			/// </summary>
			/// <param name="target">The target.</param>
			public Memento(PointAnnotationCollection target)
			{
				this.mementoes = new ArrayList();
				// Every item must be a PointAnnotation, or this cast throws.
				foreach (PointAnnotation annotation in target.items)
				{
					this.mementoes.Add(annotation.Memorize());
				}
			}
			#endregion

			#region Object Method Overriding
			/// <summary>
			/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
			/// </summary>
			/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
			/// <returns>
			/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
			/// </returns>
			/// <exception cref="T:System.NullReferenceException">
			/// The <paramref name="obj"/> parameter is null.
			/// </exception>
			public override bool Equals(object obj)
			{
				Memento another = obj as Memento;
				// The counts are compared first, so the loop below never indexes past the end of
				// another.
				if ((another == null) || (another.mementoes.Count != this.mementoes.Count))
				{
					return false;
				}
				for (int i = 0; i < another.mementoes.Count; ++i)
				{
					if (this.mementoes[i].Equals(another.mementoes[i]) == false)
					{
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// Serves as a hash function for a particular type.
			/// </summary>
			/// <returns>
			/// A hash code for the current <see cref="T:System.Object"/>.
			/// </returns>
			public override int GetHashCode()
			{
				// The type hash is the seed, so an empty collection still has a fixed hash. XOR
				// ignores order, which still agrees with the order-sensitive Equals.
				int hash = this.GetType().GetHashCode();
				for (int i = 0; i < this.mementoes.Count; ++i)
				{
					hash ^= this.mementoes[i].GetHashCode();
				}
				return hash;
			}
			#endregion
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// Add and the Items setter only ever put PointAnnotation instances in here.
		/// </summary>
		private ArrayList items;
		#endregion

		#region constructor and Clone
		/// <summary>
		/// Initializes a new instance of the <see cref="PointAnnotationCollection"/> class.
		/// </summary>
		public PointAnnotationCollection()
		{
			this.items = new ArrayList();
		}

		/// <summary>
		/// 新しいインスタンスを作成する
		/// </summary>
		/// <param name="org">Tクローン元</param>
		protected PointAnnotationCollection(PointAnnotationCollection org)
		{
			this.items = new ArrayList();
			for (int i = 0; i < org.items.Count; ++i)
			{
				// Each annotation is cloned, so the copy shares no items with org.
				this.items.Add(((PointAnnotation)org.items[i]).Clone());
			}
		}

		/// <summary>
		/// 本インスタンスの複製を返す
		/// </summary>
		/// <returns>このインスタンスのクローン</returns>
		public object Clone()
		{
			return new PointAnnotationCollection(this);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// アイテムを追加する。
		/// </summary>
		/// <param name="item">追加するアイテム。</param>
		public void Add(PointAnnotation item)
		{
			// An item already present by Equals is skipped, so Add never stores the same entry
			// twice.
			if (this.items.Contains(item) == false)
			{
				this.items.Add(item);
			}
		}


		/// <summary>
		/// アイテムを削除する。
		/// </summary>
		/// <param name="item">削除するアイテム。</param>
		public void Remove(IPointAnnotation item)
		{
			// Only the first match is removed. An item that is absent is ignored.
			this.items.Remove(item);
		}

		/// <summary>
		/// すべてのアイテムを削除する。
		/// </summary>
		public void Clear()
		{
			this.items.Clear();
		}

		/// <summary>
		/// アイテム数を取得する。
		/// </summary>
		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>
		/// アイテムが存在するかどうかを返す。
		/// </summary>
		/// <param name="item">含有テストをするアイテム。</param>
		/// <returns><paramref name="item"/>が存在する場合にはtrue、それ以外の場合にはfalse。</returns>
		public bool Contains(IPointAnnotation item)
		{
			return this.items.Contains(item);
		}

		/// <summary>
		/// 配列に変換する
		/// </summary>
		/// <returns>変換した配列</returns>
		public PointAnnotation[] ToArray()
		{
			// The array is new, but its elements are the stored annotations, not copies.
			return (PointAnnotation[])this.items.ToArray(typeof(PointAnnotation));
		}

		/// <summary>
		/// Mementos this instance.
		/// </summary>
		/// <returns></returns>
		public Memento Memorize()
		{
			return new Memento(this);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// アイテムのコレクションを取得・設定する。
		/// </summary>
		[XmlElement]
		public PointAnnotation[] Items
		{
			get { return (PointAnnotation[])this.items.ToArray(typeof(PointAnnotation)); }
			set
			{
				// The list is cleared before adding, so null yields an empty collection. A null
				// element throws partway, leaving only the items added before it.
				this.items.Clear();
				if (value != null)
				{
					for (int i = 0; i < value.Length; ++i)
					{
						this.items.Add(value[i].Clone());
					}
				}
			}
		}
		#endregion
	}
}
