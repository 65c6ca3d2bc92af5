namespace Dradavex.MyBoardGameCollection.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Dradavex.MyBoardGameCollection.Data;

    public partial class initialcreate : Migration
    {
        /// <summary>
        /// Reverses this migration by dropping every table it created, which deletes all stored
        /// collection data. The drops run in alphabetical order rather than in dependency order. If
        /// foreign keys link these tables, a provider that enforces them may reject dropping a
        /// referenced table while a referencing table still exists.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // DropTable takes only the name, so no schema is given.
            migrationBuilder.DropTable(
                "_bg_BoardGame");

            migrationBuilder.DropTable(
                "_bg_BoardGameLink");

            migrationBuilder.DropTable(
                "_bg_Category");

            migrationBuilder.DropTable(
                "_bg_Collection");

            migrationBuilder.DropTable(
                "_bg_Complexity");

            migrationBuilder.DropTable(
                "_bg_Language");

            migrationBuilder.DropTable(
                "_bg_LanguageDependency");

            migrationBuilder.DropTable(
                "_bg_Location");

            migrationBuilder.DropTable(
                "_bg_Mechanic");

            migrationBuilder.DropTable(
                "_bg_Media");

            migrationBuilder.DropTable(
                "_bg_Person");

            migrationBuilder.DropTable(
                "_bg_PlaySession");

            migrationBuilder.DropTable(
                "_bg_PlaySessionPlayer");

            migrationBuilder.DropTable(
                "_bg_Tag");

            migrationBuilder.DropTable(
                "_bg_Type");
        }
    }
}
