// Stand-in for the modelling tool's automation interface (namespace EA): the real one is a Windows COM server
// that cannot run here. A collection is a live view of the model: what it holds is read anew on every access.
using System;
using System.Collections;
using System.Collections.Generic;

namespace EA
{
	public class Collection : IEnumerable
	{
		private readonly Repository m_Repository;
		private readonly Func<IList> m_Items;
		private readonly Func<string, string, object> m_AddNew;
		private readonly Action<int> m_Delete;

		internal Collection(Repository repository, Func<IList> items, Func<string, string, object> addNew, Action<int> delete)
		{
			m_Repository = repository;
			m_Items = items;
			m_AddNew = addNew;
			m_Delete = delete;
		}

		/// <summary>A collection over a list the model keeps; AddNew appends what make creates.</summary>
		internal static Collection Of<T>(Repository repository, List<T> list, Func<string, string, T> make)
		{
			return new Collection(repository, () => list,
				(name, type) => { T item = make(name, type); list.Add(item); return item; },
				index => list.RemoveAt(index));
		}

		public int Count
		{
			get { return m_Items().Count; }
		}

		public object GetAt(short index)
		{
			return m_Items()[index];
		}

		public object AddNew(string name, string type)
		{
			return m_AddNew(name, type);
		}

		/// <summary>Deletes at once and commits, as the tool does.</summary>
		public void Delete(short index)
		{
			m_Delete(index);
			m_Repository.Save();
		}

		public void Refresh()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items().GetEnumerator();
		}
	}
}
