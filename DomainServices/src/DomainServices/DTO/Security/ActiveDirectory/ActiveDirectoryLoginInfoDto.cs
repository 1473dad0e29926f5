using System;

namespace DomainServices.Dto.Security.ActiveDirectory;

/// <summary>
/// Carries the identity of a directory sign-in; UserId stays null until the user has a row in the
/// database, so callers must not assume it is set.
/// </summary>
public class ActiveDirectoryLoginInfoDto
{
    /// <summary>
    ///     Id korisnika.
    ///     Optional u slučaju da se korisnik ne razlikuje još u bazi
    /// </summary>
    public Guid? UserId { get; set; }

    /// <summary>
    ///     Id stanice korisnika
    /// </summary>
    public Guid SiteId { get; set; }

    /// <summary>
    ///     Login korisnika
    /// </summary>
    public string Login { get; set; }


    /// <summary>
    ///     Šifra stanice korisnika
    /// </summary>
    public string SiteCode { get; set; }

    /// <summary>
    ///     Domen login korisnika
    /// </summary>
    public string DomainLogin { get; set; }


    /// <summary>
    ///     Naziv domena korisnika
    /// </summary>
    public string DomainName { get; set; }
}
