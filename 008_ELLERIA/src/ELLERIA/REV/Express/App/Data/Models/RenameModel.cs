using System.Data;
using System.Linq;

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
        /// This constructor sets no fields and does not run CommandsInitialization, so every
        /// property keeps its default.
        /// </summary>
        public RenameModel(DataRow dataRow)
        {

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
                // valid DataTable filter literal. The method only changes TypeNew and adds no row
                // to dt.
                TypeNew = $"{TypeNew} №{dt.Select($"Type='{Type?.Replace("'", "''")}'").Count()}";
            }
        }
        #endregion
    }
}
