using System.Data;
using System.Linq;
using ELLERIA.MT.WpfFramework.Models;

namespace ELLERIA.REV.Express.App.Data.Models
{
    /// <summary>
    /// Plain holder for one row of a batch rename, with no change notification in its setters.
    /// </summary>
    public class RenameModel:BaseModel
    {
        #region Поля
        string _Category;
        string _Family;
        string _Type;
        string _FamilyNew;
        string _TypeNew;
        private bool _IsTypeCanBeRenamed;
        private bool _IsFamilyCanBeRenamed;
        #endregion
        #region Свойства
        public string Category
        {
            get => _Category;
            set { _Category = value; }
        }
        public string Family
        {
            get => _Family;
            set { _Family = value; }
        }
        public string Type
        {
            get => _Type;
            set { _Type = value; }
        }
        public string FamilyNew
        {
            get => _FamilyNew;
            set { _FamilyNew = value; }
        }
        public string TypeNew
        {
            get => _TypeNew;
            set { _TypeNew = value; }
        }
        /// <summary>
        /// Можно ли переименовать тип
        /// </summary>
        public bool IsTypeCanBeRenamed
        {
            get => _IsTypeCanBeRenamed;
            set { _IsTypeCanBeRenamed = value; }
        }
        /// <summary>
        /// Можно ли переименовать семейство
        /// </summary>
        public bool IsFamilyCanBeRenamed
        {
            get => _IsFamilyCanBeRenamed;
            set { _IsFamilyCanBeRenamed = value; }
        }
        #endregion
        #region Конструкторы
        public RenameModel()
        {
            CommandsInitialization();
        }
        /// <summary>
        /// Reads the row written by AddAsDataRowToDataTable: one column per property, named after it.
        /// </summary>
        public RenameModel(DataRow dataRow)
        {
            Category = dataRow[nameof(Category)] as string;
            Family = dataRow[nameof(Family)] as string;
            Type = dataRow[nameof(Type)] as string;
            FamilyNew = dataRow[nameof(FamilyNew)] as string;
            TypeNew = dataRow[nameof(TypeNew)] as string;
            IsTypeCanBeRenamed = dataRow[nameof(IsTypeCanBeRenamed)] is true;
            IsFamilyCanBeRenamed = dataRow[nameof(IsFamilyCanBeRenamed)] is true;
            CommandsInitialization();
        }
        #endregion
        #region Команды

        #region Инициализация
        /// <summary>
        /// Инициализация комманд
        /// </summary>
        private void CommandsInitialization()
        {

        }
        #endregion

        #endregion
        #region Методы
        /// <summary>
        /// Добавить модель как строку в таблицу
        /// </summary>
        public void AddAsDataRowToDataTable(DataTable dt)
        {

            //Добавление суффиксов изменения имен
            if (!IsTypeCanBeRenamed)
            {
                // Only an entry whose type cannot be renamed gets a suffix: the count of rows in
                // dt already holding the same Type. With no match the suffix is №0, and with two
                // matches it is №2. Single quotes are doubled so a name such as O'Brien stays a
                // valid DataTable filter literal.
                TypeNew = $"{TypeNew} №{dt.Select($"Type='{Type?.Replace("'", "''")}'").Count()}";
            }
            DataRow row = dt.NewRow();
            row[nameof(Category)] = Category;
            row[nameof(Family)] = Family;
            row[nameof(Type)] = Type;
            row[nameof(FamilyNew)] = FamilyNew;
            row[nameof(TypeNew)] = TypeNew;
            row[nameof(IsTypeCanBeRenamed)] = IsTypeCanBeRenamed;
            row[nameof(IsFamilyCanBeRenamed)] = IsFamilyCanBeRenamed;
            dt.Rows.Add(row);
        }
        #endregion
    }
}
