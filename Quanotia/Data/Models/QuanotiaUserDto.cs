/*
 * Immutable user record whose constructor throws ArgumentNullException for a null id or email but
 * accepts null names and mobile.
 */
using System;

namespace Quanotia.Data.Models
{
    public class QuanotiaUserDto
    {
        public QuanotiaUserDto(string id, string email, string firstName, string lastName, string mobile)
        {
            Id = id ?? throw new ArgumentNullException(nameof(id));
            Email = email ?? throw new ArgumentNullException(nameof(email));
            FirstName = firstName;
            LastName = lastName;
            Mobile = mobile;
        }

        public string Id { get; }
        public string FirstName { get; }
        public string Email { get; }
        public string LastName { get; }
        public string Mobile { get; }

        /// <summary>
        /// Joins the names with one space, so a FirstName of "A" with a null LastName gives "A ",
        /// and two null names give " ".
        /// </summary>
        public string FullName => FirstName + " " + LastName;
    }
}
