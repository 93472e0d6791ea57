/*
 * Supplies the tips screen with a list of rows built from ConfigProject.Tip_Text_List. The list is
 * built on the first read of Tip_List and cached, so later changes to the source are not seen by
 * this instance. Nothing is subscribed here, so Dispose has nothing to release.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;

using CoreWSM;
using CoreWSM.helper;
using CoreWSM.interfaces;
using CoreWSM.debug;

using GALLAVAN.ic_db;
using GALLAVAN.fenrotia;
using GALLAVAN.ic_layer;
using GALLAVAN.ic_viewmodel;

namespace GALLAVAN.ic_pagemodel
{
	public class Pagemodel_Tips : INotifyPropertyChanged
	{
		bool Initialized = false;

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			CoreLog.debug("Pagemodel_Tips OnPropertyChanged " + e.PropertyName);
			var changed = PropertyChanged;
			if (changed != null)
			{
				changed.Invoke(this, e);
			}
		}
		protected void SetPropertyField<T>(string propertyName, ref T field, T newValue)
		{
			if (!EqualityComparer<T>.Default.Equals(field, newValue))
			{
				field = newValue;
				OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public void Dispose()
		{
		}

		public Pagemodel_Tips()
		{
			try
			{
				if (!Initialized)
				{
					Initialized = true;
				}
			}
			catch (Exception e) { CoreExceptionHandler.SentryException(e); }
		}

		// Tip_List ////////////////////////////////////////////////////////////////
		private List<viewmodelTip_List_Row> tip_List;
		/// <summary>
		/// Read-only and built lazily; every read after the first returns the same list instance.
		/// </summary>
		public List<viewmodelTip_List_Row> Tip_List
		{
			get {
				// Built once: each key/value pair becomes a viewmodelTip_List_Row, in the source's
				// enumeration order. An empty source gives an empty list, which is cached as well.
				if (tip_List == null)
				{
					List<viewmodelTip_List_Row> tempTip_List = new List<viewmodelTip_List_Row>();
					foreach (KeyValuePair<string, string> entry in ConfigProject.Tip_Text_List)
					{
					tempTip_List.Add(new viewmodelTip_List_Row(entry.Key, entry.Value));
					}

					tip_List = tempTip_List;
				}

				return tip_List; 
			}
		}
	}
}
