using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Threading;
using TCADCAT.RService;
using TCADCATCOM.BLL.Managers;
using TCADCATCOM.PL.Models;
using RENTERIX.PL.Common;
using RENTERIX.PL.ViewModels;

namespace RENTERIX.PL.Models
{
    /// <summary>
    /// Описание каталога
    /// </summary>
    public class CatalogM : BaseM, ICloneable
    {
        /// <summary>
        /// Признак, что нужно отобразить справа налево
        /// </summary>
        private bool _isRTL;
        /// <summary>
        /// Флаг отображения Id позиции каталога
        /// </summary>
        private bool _isShowId;
        /// <summary>
        /// Список позиций каталога для поиска
        /// </summary>
        private ObservableCollection<TreeItemM> _treeItemsSearchColl;
        /// <summary>
        /// Список позиций каталога для отображения
        /// </summary>
        private ObservableCollection<TreeItemM> _treeItemsColl;
        /// <summary>
        /// Информация о каталоге
        /// </summary>
        private CatalogInfoM _catalogInfo;

        /// <summary>
        /// Признак, что нужно отобразить справа налево
        /// </summary>
        public bool IsRTL
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Флаг отображения Id позиции каталога
        /// </summary>
        public bool IsShowId
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Список позиций каталога для поиска
        /// </summary>
        public ObservableCollection<TreeItemM> TreeItemsSearchColl
        {
            get
            {
                return default(ObservableCollection<TreeItemM>);
            }
            set
            {
            }
        }

        /// <summary>
        /// Список позиций каталога для отображения
        /// </summary>
        public ObservableCollection<TreeItemM> TreeItemsColl
        {
            get
            {
                return default(ObservableCollection<TreeItemM>);
            }
            set
            {
            }
        }

        /// <summary>
        /// Информация о каталоге
        /// </summary>
        public CatalogInfoM CatalogInfo
        {
            get
            {
                return default(CatalogInfoM);
            }
            set
            {
            }
        }

        /// <summary>
        /// Creates an empty catalog description; the collections and catalog info are supplied
        /// later through the properties.
        /// </summary>
        public CatalogM()
        {
        }

        /// <summary>
        /// Part of ICloneable, so callers get an object back and must cast it to CatalogM.
        /// </summary>
        public object Clone()
        {
            return default(object);
        }

        /// <summary>
        /// Tells whether the catalog tree is currently expanded.
        /// </summary>
        public bool IsTreeExpanded()
        {
            return default(bool);
        }

        public List<TIM> Convert1()
        {
            return default(List<TIM>);
        }

        /// <summary>
        /// The dispatcher is passed in so that work touching WPF-bound collections can run on the
        /// UI thread; criteria is the search text to filter entries by.
        /// </summary>
        public List<TIM> Convert2(Dispatcher dispatcher, string criteria)
        {
            return default(List<TIM>);
        }
    }
}
