/*
 * Adds a single sleep-adviser profile during the upgrade to database version 37. It ignores the
 * connection it receives: it resolves IAdvisersRepository from DependencyContainer.Current and
 * writes through that repository, so the container must already be set up when migrations run.
 */
using SQLite;
using BabySleepTracker.Data.Models.Db.Adviser;
using BabySleepTracker.Data.Models.Dto.Adviser;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Repositories.Advisers;

namespace BabySleepTracker.Data.Migrations
{
    public sealed class Version37Migration : SqliteMigrationBase
    {
        public override int DbVersion => 37;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            // The profile is fixed Russian text with an image file name and three social links,
            // and Languages holds a comma-separated list of two language codes.
            var adviserDto = new AdviserDto
            {
                FirstName = "Анна",
                LastName = "Образцова",
                Description =
                    "Меня зовут Анна Образцова. Я сомнолог | консультант по детскому сну. Автор собственной методики по коррекции нарушений сна детей и проекта о здоровом взрослом и детском сне 'Образцова про сон'. По моему методу тысячи мам обеспечили качественный сон детям без обязательного обучения самостоятельному засыпанию. СЗ становится прекрасным подарком, который ребенок дарит маме сам.",
                Image = "img_advisers_obraztsova.jpg",
                Instagram = "https://www.instagram.com/example_adviser/",
                Vkontakte = "https://vk.com/example_adviser",
                Telegram = "https://t.me/example_adviser_sleep",
                Languages = "ru,uk"
            };
            var repository = DependencyContainer.Current.Resolve<IAdvisersRepository>();
            repository.AddOrUpdate(adviserDto);
        }
    }
}
