/*
 * Supplies the consultant profiles for a language code: any code other than exactly "en" yields
 * one Russian-speaking consultant with photo, description and social links, while "en" yields an
 * empty sequence.
 */
using System.Collections.Generic;
using BabySleepTracker.Features.Advisers.List.ViewModels.Items;
using BabySleepTracker.Models.Dto.Adviser;

namespace BabySleepTracker.Features.Advisers.Infrastructure
{
    public static class AdvisersHelper
    {
        public static IEnumerable<AdviserDto> GetAllAdvisers(string languageCode)
        {
            List<AdviserDto> advisers = new List<AdviserDto>();

            // The comparison is exact and case-sensitive: "EN", "en-US" and null all take this
            // branch.
            if (languageCode != "en")
            {
                // Image holds a bundled image file name; the three link fields hold social profile
                // URLs.
                var adviser = new AdviserDto
                {
                    FirstName = "Марина",
                    LastName = "Соколова",
                    Description = "Меня зовут Марина Соколова. Я сомнолог/консультант по детскому сну. Автор собственной методики по коррекции нарушений сна детей и проекта о здоровом взрослом и детском сне 'Соколова про сон'. По моему методу тысячи мам обеспечили качественный сон детям без обязательного обучения самостоятельному засыпанию. СЗ становится прекрасным подарком, который ребенок дарит маме сам.",
                    Image = "img_advisers_sokolova.jpg",
                    Instagram = "https://www.instagram.com/marina_sokolova/",
                    Vkontakte = "https://vk.com/marina_sokolova",
                    Telegram = "https://t.me/marina_sokolova_son"
                };
                
                advisers.Add(adviser);
            }

            // A new list and profile are built on every call.
            return advisers;
        }
    }
}
