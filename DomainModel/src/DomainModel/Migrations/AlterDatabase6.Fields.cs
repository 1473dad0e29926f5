/*
 * Holds, as a field of the AlterDatabase6 migration, a T-SQL batch that flips bit 64 of Functions
 * on every Role row, setting it where clear and clearing it where set.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

using DomainModel;
using DomainModel.Migrations;

namespace DomainModel.Migrations
{
    public partial class AlterDatabase6 : Migration
    {
		
		#region fields
		
		string reverseFlagPassByQuatlity = @$"
					DECLARE @id uniqueidentifier 
					DECLARE @functions int

					DECLARE reverseFlagPassByQuatlityCursor CURSOR FOR 
					SELECT Id, Functions
					FROM [dbo].[Role]

					OPEN reverseFlagPassByQuatlityCursor  
					FETCH NEXT FROM reverseFlagPassByQuatlityCursor INTO @id, @functions

					WHILE @@FETCH_STATUS = 0  
					BEGIN

						IF @functions & 64 != 0 
						BEGIN
							update [dbo].[Role]
							set Functions ^= {64}
							where Id = @id
						END
						IF @functions & 64 = 0 
						BEGIN
							update [dbo].[Role]
							set Functions |= {64}
							where Id = @id
						END 

						FETCH NEXT FROM reverseFlagPassByQuatlityCursor INTO @id, @functions
					END 

					CLOSE reverseFlagPassByQuatlityCursor  
					DEALLOCATE reverseFlagPassByQuatlityCursor ";
		#endregion		
		
    }
}
