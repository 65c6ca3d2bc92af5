/*
 * Builds and removes the database schema for a board game collection through an Entity Framework
 * Core migration. Up creates fifteen tables, fills five shared lookup tables with fixed rows, and
 * then adds indexes. Down drops the same fifteen tables. Every table is keyed on a non-null TEXT
 * Id, and rows refer to one another only through plain TEXT id columns such as BoardGameId or
 * PlaySessionId, with no foreign key constraints declared. The five seeded tables have no UserId
 * column and every other table has one, which separates shared reference data from per-user data.
 * The steps in Up must keep their order, because each InsertData and CreateIndex targets a table
 * that an earlier CreateTable made.
 */
namespace Dradavex.MyBoardGameCollection.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Dradavex.MyBoardGameCollection.Data;

    [DbContext(typeof(DataContext))]
    [Migration("20210301170111_initial-create")]
    public partial class initialcreate : Migration
    {
        /// <summary>
        /// EF Core runs this when the database has not yet applied this migration's id, which is
        /// given in the Migration attribute above. After Up finishes, EF Core records that id in
        /// its migrations history, so the same tables and seed rows are not created a second time.
        /// The work falls into three phases: fifteen CreateTable calls, then InsertData for the
        /// lookup tables, then CreateIndex. An insert or index that ran before its table existed
        /// would fail, so new steps must follow the CreateTable they depend on.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This is the central table, with one row per game. List-like data such as artists,
            // designers, publishers, awards and alternative names each sits in one nullable TEXT
            // column rather than a child table, so a search for a single artist has to match
            // inside that text. The paired ranges NumberOfPlayersMinimum/Maximum and
            // AveragePlayTimeInMinutesLow/High are non-null INTEGER columns with no check
            // constraint, so the schema itself never compares the two halves. PurchasedPrice_x1000
            // is a 64-bit long while Weight_x1000 is a 32-bit int, and the currency is stored
            // separately as text in PurchasedPriceCurrency.
            migrationBuilder.CreateTable(
                name: "_bg_BoardGame",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    AlternativeNamesAsString = table.Column<string>(type: "TEXT", nullable: true),
                    ArtistsAsString = table.Column<string>(type: "TEXT", nullable: true),
                    AveragePlayTimeInMinutesHigh = table.Column<int>(type: "INTEGER", nullable: false),
                    AveragePlayTimeInMinutesLow = table.Column<int>(type: "INTEGER", nullable: false),
                    AwardsAsString = table.Column<string>(type: "TEXT", nullable: true),
                    Barcode = table.Column<string>(type: "TEXT", nullable: true),
                    CloudId = table.Column<string>(type: "TEXT", nullable: true),
                    CollectionId = table.Column<string>(type: "TEXT", nullable: true),
                    ComplexityId = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    DesignersAsString = table.Column<string>(type: "TEXT", nullable: true),
                    Edition = table.Column<string>(type: "TEXT", nullable: true),
                    ImageUrl = table.Column<string>(type: "TEXT", nullable: true),
                    ImageUrlThumb = table.Column<string>(type: "TEXT", nullable: true),
                    IsDigital = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsFavorite = table.Column<bool>(type: "INTEGER", nullable: false),
                    LanguageDependency = table.Column<int>(type: "INTEGER", nullable: false),
                    LanguageId = table.Column<string>(type: "TEXT", nullable: true),
                    LoanedByPersonId = table.Column<string>(type: "TEXT", nullable: true),
                    LoanedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    MinimumAge = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    NameToSortOn = table.Column<string>(type: "TEXT", nullable: true),
                    Notes = table.Column<string>(type: "TEXT", nullable: true),
                    NumberOfPlayersMaximum = table.Column<int>(type: "INTEGER", nullable: false),
                    NumberOfPlayersMinimum = table.Column<int>(type: "INTEGER", nullable: false),
                    ParentGameId = table.Column<string>(type: "TEXT", nullable: true),
                    PublishedYear = table.Column<int>(type: "INTEGER", nullable: false),
                    PublishersAsString = table.Column<string>(type: "TEXT", nullable: true),
                    PurchasedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    PurchasedPriceCurrency = table.Column<string>(type: "TEXT", nullable: true),
                    PurchasedPrice_x1000 = table.Column<long>(type: "INTEGER", nullable: false),
                    ScoreInPercent = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserId = table.Column<string>(type: "TEXT", nullable: true),
                    Weight_x1000 = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Id is this table's only key and its only uniqueness rule, so Name, Barcode
                    // and CloudId may repeat across rows. The DateTime columns CreatedOn,
                    // UpdatedOn, LoanedOn and PurchasedOn are non-null and stored as TEXT. A game
                    // that was never loaned or bought therefore still holds some date value in
                    // LoanedOn and PurchasedOn rather than NULL. ParentGameId, CollectionId,
                    // ComplexityId, LanguageId and LoanedByPersonId are nullable TEXT ids that are
                    // matched to other rows by value alone. ParentGameId can hold the Id of
                    // another row in this same table.
                    table.PrimaryKey("PK__bg_BoardGame", x => x.Id);
                });

            // Each row joins one board game to one other record. BoardGameId holds the game's Id,
            // LinkId holds the other record's id, and LinkType is a non-null integer stored with
            // each pair. Three indexes created further down order these rows by game, then by
            // LinkType, then by LinkId, so lookups can narrow step by step. BoardGameId and LinkId
            // are both nullable TEXT, so the schema accepts a link row that has only one side
            // filled in.
            migrationBuilder.CreateTable(
                name: "_bg_BoardGameLink",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    BoardGameId = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LinkId = table.Column<string>(type: "TEXT", nullable: true),
                    LinkType = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The row is keyed on its own Id rather than on the pair it joins. A link
                    // therefore has an identity of its own and can be updated or deleted by Id
                    // alone. The key also means the same game, type and target can appear in more
                    // than one row, as long as the Ids differ.
                    table.PrimaryKey("PK__bg_BoardGameLink", x => x.Id);
                });

            // This seeded lookup table has no UserId, so its rows are shared by all users rather
            // than owned by one. Here CloudId is a non-null INTEGER, while _bg_BoardGame declares
            // CloudId as nullable TEXT. Comparing the two columns therefore needs a conversion on
            // one side. Name is nullable and not unique, so two categories may carry the same
            // label.
            migrationBuilder.CreateTable(
                name: "_bg_Category",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CloudId = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The seed rows further down supply their own Id strings. A category added
                    // later must use a different Id, or its insert fails on this primary key.
                    table.PrimaryKey("PK__bg_Category", x => x.Id);
                });

            // A collection groups a user's games. _bg_BoardGame.CollectionId holds the Id of a row
            // here, and the index on that column lets the games of one collection be found without
            // scanning the whole table. ColorAsHex keeps a color as text, and the schema does not
            // check its format, so any string is stored as given.
            migrationBuilder.CreateTable(
                name: "_bg_Collection",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    ColorAsHex = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // This key is the only link target for _bg_BoardGame.CollectionId. Since no
                    // constraint ties the two together, changing or deleting a collection's Id
                    // does not update or clear the matching game rows.
                    table.PrimaryKey("PK__bg_Collection", x => x.Id);
                });

            // This seeded table names integer bands. A row covers every value from Min_x1000 to
            // Max_x1000 inclusive. The seeded bands follow one another with no gaps: each
            // Min_x1000 equals the previous band's Max_x1000 plus one, running from 1 up to 9999.
            // Max_x1000 and Min_x1000 are non-null ints, so every band has both limits.
            migrationBuilder.CreateTable(
                name: "_bg_Complexity",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Max_x1000 = table.Column<int>(type: "INTEGER", nullable: false),
                    Min_x1000 = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Only Id is the key here. The band limits get their own composite index
                    // further down, so a range lookup can use Min_x1000 and Max_x1000 together
                    // without reading every row.
                    table.PrimaryKey("PK__bg_Complexity", x => x.Id);
                });

            // Unlike the seeded lookup tables, this one carries a UserId, so each user can keep
            // their own list of languages. TwoLetterCode is free nullable text with no length or
            // uniqueness limit in the schema. _bg_BoardGame.LanguageId holds the Id of a row here.
            migrationBuilder.CreateTable(
                name: "_bg_Language",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    TwoLetterCode = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Only Id has to be unique. Two rows for the same language, with equal Name
                    // and TwoLetterCode but different Ids, are both accepted.
                    table.PrimaryKey("PK__bg_Language", x => x.Id);
                });

            // This seeded table ranks how much a game relies on text. DependencyLevel is a
            // non-null integer, seeded with the values 1 to 5 and one row for each. Name is a
            // short label and TextLong a longer wording of the same level. Note that _bg_BoardGame
            // has its own non-null integer column named LanguageDependency.
            migrationBuilder.CreateTable(
                name: "_bg_LanguageDependency",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    DependencyLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    TextLong = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the key. DependencyLevel gets only a non-unique index further down, so
                    // a second row with an existing level would be accepted, and a lookup by that
                    // level could then return two rows.
                    table.PrimaryKey("PK__bg_LanguageDependency", x => x.Id);
                });

            // This table holds per-user places, keyed by Id. _bg_PlaySession refers to a place
            // through LocationId and also keeps its own LocationName text. A session can therefore
            // show a place name from its own row, even when LocationId is NULL.
            migrationBuilder.CreateTable(
                name: "_bg_Location",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Notes = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Name is nullable and not unique, and Notes holds free text. Nothing but Id
                    // tells two locations apart.
                    table.PrimaryKey("PK__bg_Location", x => x.Id);
                });

            // This seeded table has the same shape as _bg_Category and _bg_Type: an Id, an integer
            // CloudId, a Name and two timestamps. Some names appear both here and in _bg_Category,
            // such as Deduction, Memory and Negotiation. A name alone therefore does not say which
            // table a row came from; the table, together with the Id, does.
            migrationBuilder.CreateTable(
                name: "_bg_Mechanic",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CloudId = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the key. CloudId gets its own non-unique index further down for
                    // lookups by that integer, so two mechanics sharing a CloudId would both be
                    // accepted.
                    table.PrimaryKey("PK__bg_Mechanic", x => x.Id);
                });

            // Media items are attached to a board game through BoardGameId. Each item has a
            // non-null integer Type, a Url and a UrlThumb. IsCustom maps a bool and is stored in
            // an INTEGER column. The index on (BoardGameId, Type) created further down lets a
            // query fetch one kind of media for one game with a single seek.
            migrationBuilder.CreateTable(
                name: "_bg_Media",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    BoardGameId = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsCustom = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Url = table.Column<string>(type: "TEXT", nullable: true),
                    UrlThumb = table.Column<string>(type: "TEXT", nullable: true),
                    UserId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Each media row has its own Id. One game can own any number of media rows,
                    // including several with the same Url or the same Type.
                    table.PrimaryKey("PK__bg_Media", x => x.Id);
                });

            // This is the per-user list of people. _bg_BoardGame.LoanedByPersonId names a row here
            // by value. MbgcUsername is an optional text column with no uniqueness rule, so two
            // people may share the same value, or both may have none.
            migrationBuilder.CreateTable(
                name: "_bg_Person",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    MbgcUsername = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Notes = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Id is the only constraint, so two people with the same Name are stored as
                    // separate rows.
                    table.PrimaryKey("PK__bg_Person", x => x.Id);
                });

            // Each row records one session of a game. PlayedGameId and LocationId hold ids, while
            // PlayedGameTitle and LocationName keep text copies beside them. Reading a session's
            // title or place name therefore needs no join. NumberOfPlays and TimePlayedInMinutes
            // are non-null integers, and HasFinishedGame is a bool stored as INTEGER. PlayedOn is
            // a non-null DateTime kept as TEXT, like the other timestamps.
            migrationBuilder.CreateTable(
                name: "_bg_PlaySession",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    HasFinishedGame = table.Column<bool>(type: "INTEGER", nullable: false),
                    LocationId = table.Column<string>(type: "TEXT", nullable: true),
                    LocationName = table.Column<string>(type: "TEXT", nullable: true),
                    Notes = table.Column<string>(type: "TEXT", nullable: true),
                    NumberOfPlays = table.Column<int>(type: "INTEGER", nullable: false),
                    PlayedGameId = table.Column<string>(type: "TEXT", nullable: true),
                    PlayedGameTitle = table.Column<string>(type: "TEXT", nullable: true),
                    PlayedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TimePlayedInMinutes = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The players of a session live in _bg_PlaySessionPlayer and point back here
                    // through PlaySessionId. No foreign key or cascade is declared on this key, so
                    // the database does not remove player rows when a session row is deleted.
                    table.PrimaryKey("PK__bg_PlaySession", x => x.Id);
                });

            // Each row is one participant in a session. PlayerId holds an id and PlayerName a text
            // copy of the name, while ColorName and Notes are free text. Score is TEXT rather than
            // a number, so SQL ordering on it compares strings: for example, "10" sorts before
            // "9". HasWon is a separate bool on each row, so a session may have several players
            // marked as winners, or none.
            migrationBuilder.CreateTable(
                name: "_bg_PlaySessionPlayer",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    ColorName = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    HasWon = table.Column<bool>(type: "INTEGER", nullable: false),
                    Notes = table.Column<string>(type: "TEXT", nullable: true),
                    PlaySessionId = table.Column<string>(type: "TEXT", nullable: true),
                    PlayerId = table.Column<string>(type: "TEXT", nullable: true),
                    PlayerName = table.Column<string>(type: "TEXT", nullable: true),
                    Score = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Each player row has its own Id. PlaySessionId and PlayerId each get a
                    // single-column index further down: one lists the players of a session, the
                    // other finds the rows of one player across sessions.
                    table.PrimaryKey("PK__bg_PlaySessionPlayer", x => x.Id);
                });

            // Tags are per-user labels with a Name, a Description and two colors kept as hex text,
            // one for the background and one for the text. The schema does not check the color
            // strings, so whatever text is written is stored as given.
            migrationBuilder.CreateTable(
                name: "_bg_Tag",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    BackgroundColorAsHex = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    TextColorAsHex = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UserId = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Id is the key, and Name may repeat. A user can therefore hold two tags with
                    // the same name, told apart only by Id.
                    table.PrimaryKey("PK__bg_Tag", x => x.Id);
                });

            // This seeded table has the same columns as _bg_Category and _bg_Mechanic. Its seeded
            // Ids are uppercase words rather than generated strings, so code can refer to a type
            // row by a readable, stable Id.
            migrationBuilder.CreateTable(
                name: "_bg_Type",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    CloudId = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // As with the other lookup tables, CloudId is not part of the key; it is
                    // indexed on its own further down.
                    table.PrimaryKey("PK__bg_Type", x => x.Id);
                });

            // Seeds the shared categories. Each row of the two-dimensional values array must list
            // its values in the order of the columns array: Id, CloudId, CreatedOn, Name,
            // UpdatedOn. A row with fields out of order would put, for example, a name into
            // CloudId and fail the conversion. These rows are inserted once, when Up runs. Edits
            // made to them later are not undone, but running Down and then Up recreates them with
            // exactly these values. The timestamps are built with DateTimeKind.Local.
            migrationBuilder.InsertData(
                table: "_bg_Category",
                columns: new[] { "Id", "CloudId", "CreatedOn", "Name", "UpdatedOn" },
                values: new object[,]
                {
                    { "04cPRbWlz0GQAYOTkVFKig", 1093, new DateTime(2018, 11, 7, 9, 55, 10, 476, DateTimeKind.Local), "Novel-based", new DateTime(2019, 1, 5, 21, 0, 33, 162, DateTimeKind.Local) },
                    { "r6oZavdTyEiH3UVnEUnCng", 1031, new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local), "Racing", new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local) },
                    { "qyGEx8qkT0yr85sraJUceg", 1072, new DateTime(2018, 11, 7, 9, 55, 10, 695, DateTimeKind.Local), "Electronic", new DateTime(2018, 11, 7, 9, 55, 10, 695, DateTimeKind.Local) },
                    { "PdPane4vS0GLjNpacvNMdg", 1027, new DateTime(2018, 11, 7, 9, 55, 10, 695, DateTimeKind.Local), "Trivia", new DateTime(2018, 11, 7, 9, 55, 10, 695, DateTimeKind.Local) },
                    { "PdANwn30oECGkJ7OPKu3Q", 1019, new DateTime(2018, 11, 7, 9, 55, 10, 695, DateTimeKind.Local), "Wargame", new DateTime(2018, 11, 7, 9, 55, 10, 695, DateTimeKind.Local) },
                    { "pcsYZGSfVUKgvxvIa96i1A", 1109, new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local), "Vietnam War", new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local) },
                    { "PBRFoyadkuIgPvNKhFEg", 1079, new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local), "Humor", new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local) },
                    { "P7mkUsdFUkadopSicCLiGg", 1064, new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local), "Movies / TV / Radio theme", new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local) },
                    { "p3Zt9QNEUyHo6yf1y8flQ", 1094, new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local), "Educational", new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local) },
                    { "Oo1j09NkAEirMYR5bkaxmQ", 1046, new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local), "Fighting", new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local) },
                    { "Om1rr9WhS0a49fH0ahy5Dw", 1044, new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local), "Collectible Components", new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local) },
                    { "oi75LxnasEaIPhnH61lr8g", 1098, new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local), "Number", new DateTime(2018, 11, 7, 9, 55, 10, 679, DateTimeKind.Local) },
                    { "NzDpJWU7oEuu4TdXNN8izw", 1120, new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local), "Print & Play", new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local) },
                    { "NjN66XQAk6NRiooL9BkBw", 1075, new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local), "American Revolutionary War", new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local) },
                    { "mXeERGwcUiB5ukwLx4rLQ", 1029, new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local), "City Building", new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local) },
                    { "mslEDv0TTUW27fbSNWtMTw", 1033, new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local), "Mafia", new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local) },
                    { "mMlvNeG9UC99p3314LKdg", 1101, new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local), "Video Game Theme", new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local) },
                    { "LKyb8ABmqkx7AE4mNdUdw", 1023, new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local), "Bluffing", new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local) },
                    { "rBLDx33e0ScUewGjRzR3Q", 1118, new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local), "Mature / Adult", new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local) },
                    { "REYyErTc00u7fRhFAbNzLw", 1026, new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local), "Negotiation", new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local) },
                    { "Rk95TxZEy0y9o3tOms2d9A", 2145, new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local), "Medical", new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local) },
                    { "rpwPuTCmt0ifELStFVK9qA", 1091, new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local), "Korean War", new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local) },
                    { "zV4Jzck3kaIm9rcYivLSQ", 2726, new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local), "Age of Reason", new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local) },
                    { "z603RUoWxkaqGskDMo29TA", 1028, new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local), "Puzzle", new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local) },
                    { "yTBIcU5XgkSoQuJhxrzH6A", 1011, new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local), "Transportation", new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local) },
                    { "yPRiTA92HkeOZcrKO5p0g", 1032, new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local), "Action / Dexterity", new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local) },
                    { "yjK9gAkSFkKnmiE2TzdqOA", 2710, new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local), "Post-Napoleonic", new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local) },
                    { "YCLf0IbSRkKTfDQpAOTtug", 1051, new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local), "Napoleonic", new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local) },
                    { "xUHb8awtK0W8NPF97UlPQ", 1102, new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local), "Civil War", new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local) },
                    { "XMTorb3A202NZOOKLehCpA", 1015, new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local), "Civilization", new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local) },
                    { "KPDM7fsA2EOiTqGnohYm1w", 1082, new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local), "Mythology", new DateTime(2018, 11, 7, 9, 55, 10, 665, DateTimeKind.Local) },
                    { "xkBo68sWckq7IcCyxaJa1Q", 1009, new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local), "Abstract Strategy", new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local) },
                    { "WnYkNppO2Umz11X2NYRwww", 1055, new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local), "American West", new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local) },
                    { "UYvQKGM0S0uRXhoCz04vTw", 1008, new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local), "Nautical", new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local) },
                    { "u2mu1pcCHU2DD5J4eNzMuA", 2650, new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local), "Aviation / Flight", new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local) },
                    { "TGTEYZgbEuMaWItFPxYCA", 1069, new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local), "Modern Warfare", new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local) },
                    { "Sum6TV8B0e48q2Ywspsg", 1108, new DateTime(2018, 11, 7, 9, 55, 10, 726, DateTimeKind.Local), "American Indian Wars", new DateTime(2018, 11, 7, 9, 55, 10, 726, DateTimeKind.Local) },
                    { "skBISchec0q3NhYx49CECA", 1052, new DateTime(2018, 11, 7, 9, 55, 10, 726, DateTimeKind.Local), "Arabian", new DateTime(2018, 11, 7, 9, 55, 10, 726, DateTimeKind.Local) },
                    { "sE1fJGQrP0OD16M2bKI8sg", 1034, new DateTime(2018, 11, 7, 9, 55, 10, 726, DateTimeKind.Local), "Trains", new DateTime(2018, 11, 7, 9, 55, 10, 726, DateTimeKind.Local) },
                    { "RYeb6PNKckGDrrkAruYQ", 1117, new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local), "Book", new DateTime(2018, 11, 7, 9, 55, 10, 711, DateTimeKind.Local) },
                    { "WvPyOSdIZ02lvf9HC8R3eg", 1115, new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local), "Religious", new DateTime(2018, 11, 7, 9, 55, 10, 757, DateTimeKind.Local) },
                    { "KoHg3uQLSEuhAhhvFnyYPQ", 1104, new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local), "Math", new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local) },
                    { "sUvSEwfjvEW1Cw2jplhi0w", 2725, new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local), "Pike and Shot", new DateTime(2018, 11, 7, 9, 55, 10, 742, DateTimeKind.Local) },
                    { "JR6Bro72gUO9v0aPtI7KQQ", 1045, new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local), "Memory", new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local) },
                    { "AB6L44ebEGxL9U84jkrg", 1084, new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local), "Environmental", new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local) },
                    { "9Ud397P4eUyuGudq530ig", 1038, new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local), "Sports", new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local) },
                    { "9pITz8hOn0iGqdJMIZW6A", 2687, new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local), "Fan Expansion", new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local) },
                    { "9kPDtggMe0uKLtB6Ay6zQ", 1025, new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local), "Word Game", new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local) },
                    { "9KDJTNRWtEuaAde8muCAUg", 1030, new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local), "Party Game", new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local) },
                    { "80mAZA8B0OQF50JK03rAw", 1010, new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local), "Fantasy", new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local) },
                    { "7TOR3qNO9U6GZ6WJY5rRAQ", 1050, new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local), "Ancient", new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local) },
                    { "7Jgfuf8NOk6IhDHInSQ", 1037, new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local), "Real-time", new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local) },
                    { "6r254UFr00eQoD69BNI81Q", 1040, new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local), "Murder/Mystery", new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local) },
                    { "6mcFuoywhEygA4ENKco17A", 1065, new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local), "World War I", new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local) },
                    { "6LU0TMJckyKd8hZwFtYQ", 1022, new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local), "Adventure", new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local) },
                    { "5rQ2n6X4KUKp0dF658he8A", 1090, new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local), "Pirates", new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local) },
                    { "23uHLAlytUiDrTwWlt6gZw", 1013, new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local), "Farming", new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local) },
                    { "0PYgNNaHLEeIdOVybLHMGw", 1059, new DateTime(2018, 11, 7, 9, 55, 10, 554, DateTimeKind.Local), "Maze", new DateTime(2018, 11, 7, 9, 55, 10, 554, DateTimeKind.Local) },
                    { "0fI7ZBFbLUat4gwrzsAUsA", 1002, new DateTime(2018, 11, 7, 9, 55, 10, 554, DateTimeKind.Local), "Card Game", new DateTime(2018, 11, 7, 9, 55, 10, 554, DateTimeKind.Local) },
                    { "092PbUyh0GIbmM6Sur9g", 1042, new DateTime(2018, 11, 7, 9, 55, 10, 554, DateTimeKind.Local), "Expansion for Base-game", new DateTime(2018, 11, 7, 9, 55, 10, 554, DateTimeKind.Local) },
                    { "K0suW1VzmUiDu1nr253Mw", 1070, new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local), "Renaissance", new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local) },
                    { "AKLsOXJvcEiLIUwcGjBTXg", 1039, new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local), "Deduction", new DateTime(2018, 11, 7, 9, 55, 10, 586, DateTimeKind.Local) },
                    { "bNsi0xYiCUOb9Hr2lkbcA", 1016, new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local), "Science Fiction", new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local) },
                    { "2TIGVkL1nk2VxBR7FqYLxA", 1119, new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local), "Game System", new DateTime(2018, 11, 7, 9, 55, 10, 570, DateTimeKind.Local) },
                    { "C4fmFGyqZ0iGYcl3Yg5PtA", 2481, new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local), "Zombies", new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local) },
                    { "itfKgzCZsk2BHlC5u0YWsA", 1041, new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local), "Children's Game", new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local) },
                    { "BxzvacCpMECBhZNw9IqpQ", 1047, new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local), "Miniatures", new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local) },
                    { "ijfeQl1bkSaRTnQuGPdCQ", 1036, new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local), "Prehistoric", new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local) },
                    { "HHlGXeHlHk2jpF2FbId9A", 1001, new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local), "Political", new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local) },
                    { "H3C1nQ6wd0aLD5R7UfXGMQ", 1116, new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local), "Comic Book / Strip", new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local) },
                    { "GDRMX3ZFbEelWC5kybQLw", 1113, new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local), "Space Exploration", new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local) },
                    { "gAnGXRjOTEyr5wlZayCINw", 1024, new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local), "Horror", new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local) },
                    { "fvqDfGY5lUG3VA3Xm9wmwQ", 1017, new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local), "Dice", new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local) },
                    { "FTtJ3M40EWnuZIAwrQ3A", 1088, new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local), "Industry / Manufacturing", new DateTime(2018, 11, 7, 9, 55, 10, 632, DateTimeKind.Local) },
                    { "ipj11XGc4EiQ3Bu6RyS4Q", 1086, new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local), "Territory Building", new DateTime(2018, 11, 7, 9, 55, 10, 648, DateTimeKind.Local) },
                    { "eYG588tB10qYwel2GrrA6A", 1054, new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local), "Music", new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local) },
                    { "cMOWO6FSekiNkLx5SmgBbQ", 1035, new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local), "Medieval", new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local) },
                    { "FbX8MoJzQ0WSxjpN3nDQA", 1021, new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local), "Economic", new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local) },
                    { "Dg0YPBO7kkyQJ8yGJ2aNuw", 1020, new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local), "Exploration", new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local) },
                    { "eB34GgjykG327YjfFBGNi", 1081, new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local), "Spies/Secret Agents", new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local) },
                    { "dFuZgjrQGUWZWrzCRMJ0nQ", 1089, new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local), "Animals", new DateTime(2018, 11, 7, 9, 55, 10, 601, DateTimeKind.Local) },
                    { "eEfj5rAip0mZb9LUpPZzrg", 1048, new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local), "American Civil War", new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local) },
                    { "Eggtyn3qDkaLLGQoH2DNOQ", 1097, new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local), "Travel", new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local) },
                    { "exL0ynWmUWK0dywM1PyvA", 1049, new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local), "World War II", new DateTime(2018, 11, 7, 9, 55, 10, 617, DateTimeKind.Local) }
                });

            // The columns list Max_x1000 before Min_x1000, so in each row the larger number comes
            // first. The seeded bands, given here out of numeric order, are Minimal 1–1500, Low
            // 1501–2400, Average 2401–3350, High 3351–4500 and Very high 4501–9999. For a value v,
            // the matching band is the row where Min_x1000 <= v <= Max_x1000. For v = 2750, only
            // Average passes (2401 <= 2750 <= 3350). For v = 2400, the row is Low, because Average
            // starts at 2401. A value of 0, or any value above 9999, matches no row.
            migrationBuilder.InsertData(
                table: "_bg_Complexity",
                columns: new[] { "Id", "CreatedOn", "Max_x1000", "Min_x1000", "Name", "UpdatedOn" },
                values: new object[,]
                {
                    { "OKR7VILLeU6UDFZcRm2kSw", new DateTime(2018, 11, 7, 9, 55, 10, 773, DateTimeKind.Local), 2400, 1501, "Low", new DateTime(2019, 1, 5, 21, 1, 2, 943, DateTimeKind.Local) },
                    { "oZillgjxgkCoopO02CELVw", new DateTime(2018, 11, 7, 9, 55, 10, 851, DateTimeKind.Local), 9999, 4501, "Very high", new DateTime(2018, 11, 7, 9, 55, 10, 851, DateTimeKind.Local) },
                    { "pU2uMf3ngEivrvqc8UdnNg", new DateTime(2018, 11, 7, 9, 55, 10, 867, DateTimeKind.Local), 1500, 1, "Minimal", new DateTime(2018, 11, 7, 9, 55, 10, 867, DateTimeKind.Local) },
                    { "UBWCRU4PZU6qZXPnzMDkjw", new DateTime(2018, 11, 7, 9, 55, 10, 867, DateTimeKind.Local), 4500, 3351, "High", new DateTime(2018, 11, 7, 9, 55, 10, 867, DateTimeKind.Local) },
                    { "VHFguRqwtUW7Xt8Mos2yg", new DateTime(2018, 11, 7, 9, 55, 10, 867, DateTimeKind.Local), 3350, 2401, "Average", new DateTime(2018, 11, 7, 9, 55, 10, 867, DateTimeKind.Local) }
                });

            // Seeds levels 1 to 5, one row each and listed out of order; DependencyLevel is the
            // third value in each row. Levels 1 and 5 use the same text for Name and TextLong. For
            // levels 2 to 4, TextLong repeats Name and adds a dash and an explanation, so code
            // that shows TextLong gets the fuller wording. Level 1 is seeded with an UpdatedOn
            // value that differs from its CreatedOn; every other level has the two equal.
            migrationBuilder.InsertData(
                table: "_bg_LanguageDependency",
                columns: new[] { "Id", "CreatedOn", "DependencyLevel", "Name", "TextLong", "UpdatedOn" },
                values: new object[,]
                {
                    { "zVgdDD4a7k6Pr640jg3r2Q", new DateTime(2018, 11, 7, 9, 55, 11, 23, DateTimeKind.Local), 3, "Moderate in-game text", "Moderate in-game text - needs crib sheet or paste ups", new DateTime(2018, 11, 7, 9, 55, 11, 23, DateTimeKind.Local) },
                    { "weJHUiwvEaPYNIYQGrPtg", new DateTime(2018, 11, 7, 9, 55, 11, 23, DateTimeKind.Local), 4, "Extensive use of text", "Extensive use of text - massive conversion needed to be playable", new DateTime(2018, 11, 7, 9, 55, 11, 23, DateTimeKind.Local) },
                    { "hwFWtKgD0WKDZRfNzObMQ", new DateTime(2018, 11, 7, 9, 55, 11, 7, DateTimeKind.Local), 2, "Some necessary text", "Some necessary text - easily memorized or small crib sheet", new DateTime(2018, 11, 7, 9, 55, 11, 7, DateTimeKind.Local) },
                    { "8qT7VyqyZU6D6Dh0JxKjaQ", new DateTime(2018, 11, 7, 9, 55, 11, 7, DateTimeKind.Local), 5, "Unplayable in another language", "Unplayable in another language", new DateTime(2018, 11, 7, 9, 55, 11, 7, DateTimeKind.Local) },
                    { "8BtBDZ6Lc0WHoHEdKMozg", new DateTime(2018, 11, 7, 9, 55, 10, 929, DateTimeKind.Local), 1, "No necessary in-game text", "No necessary in-game text", new DateTime(2019, 1, 5, 21, 1, 40, 287, DateTimeKind.Local) }
                });

            // Seeds the shared mechanics, using the same column order as the category seed: Id,
            // CloudId, CreatedOn, Name, UpdatedOn. The rows are sorted by neither CloudId nor
            // Name, so any order shown to a user has to come from the query. Names do not repeat
            // within this list. Some differ from a _bg_Category name only in letter case, for
            // example Real-Time here against Real-time there, so comparing them across tables
            // depends on the case rules the comparison uses.
            migrationBuilder.InsertData(
                table: "_bg_Mechanic",
                columns: new[] { "Id", "CloudId", "CreatedOn", "Name", "UpdatedOn" },
                values: new object[,]
                {
                    { "Rd3Hda4IoUCtDZzmyRU8dg", 2007, new DateTime(2018, 11, 7, 9, 55, 11, 211, DateTimeKind.Local), "Pick-up and Deliver", new DateTime(2018, 11, 7, 9, 55, 11, 211, DateTimeKind.Local) },
                    { "byl3EATG2SqCYjM4xGfXHA", 2858, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Prisoner's Dilemma", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "hz0bBdiEU2Ih8iwpWZ9A", 2685, new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local), "Player Elimination", new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local) },
                    { "ta96NaFlKEqI7iIDzRgQ1g", 2078, new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local), "Point to Point Movement", new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local) },
                    { "b19IAhq8SkqHKxqguniQ", 2865, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Player Judge", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bzyGACAER42B03cyDvw", 2989, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Physical Removal", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b1UqdYUwpSGl6F6e1A8nw", 2964, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Pieces as Map", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bqIM8P1THerqKCvJMRAhw", 2953, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Programmed Movement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bKX8TfdXQ3OdZZJxcB3ulQ", 3006, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Predictive Bid", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "2e7iLHfUGRyZiH8yvQpg", 2661, new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local), "Push Your Luck", new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local) },
                    { "frVDisMf0eMbozB2YlEg", 2028, new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local), "Role Playing", new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local) },
                    { "bEQ0BkmKgSy2cwOow2c1Ag", 2909, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Random Production", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bg7dLh1X9RgyWHx5iGCAqCQ", 2855, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Ratio / Combat Results Table", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bR1uRx5WzSNabhR8dcBpXgA", 2870, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Re-rolling and Locking", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b4g6lHCWRwOeK6MNtYVSTg", 2831, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Real-Time", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bnCxdx7rTTqf98RFPiLx1g", 2954, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Relative Movement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "beK9O6xxWR6OY3oU5CAx3Ow", 2948, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Resource to Move", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "sZYjGMDc405fUHn4XjfBA", 2003, new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local), "Rock-Paper-Scissors", new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local) },
                    { "Jrmk4lhAU6WEU4fr3qqg", 2060, new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local), "Pattern Recognition", new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local) },
                    { "b4CaEJmQSQ2J9eITfX2fg", 2892, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Roles with Asymmetric Information", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bJCyj9le3R9DmjAIhzOUw", 2876, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Race", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bJ6h9suiStCoMvqUJsybg", 2946, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Pattern Movement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b5ozrCQyTSkSgd8jp2C9pcA", 2949, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Measurement Movement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bHQ0njF5RS3u9aMfLFQ6fBw", 2835, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Passed Action Token", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "MXud6C54akiSh5XJ5ed8A", 2035, new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local), "Roll / Spin and Move", new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local) },
                    { "bTCKwv7OXSeWJ1qdyGznQ", 2900, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Market", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b3sJSXXOTwKllkZS1pclNg", 3007, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Matching", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bWJflPGZZRYmoY3kyBK4gA", 2981, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Melding and Splaying", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "wpK4lbycUcI7s4fR51CQ", 2047, new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local), "Memory", new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local) },
                    { "bIkbhzPPmSsCFZ2fXNJUw7A", 2863, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Minimap Resolution", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "WwFXF722kKfvBokVWls1g", 2011, new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local), "Modular Board", new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local) },
                    { "bVCZDFOhdQW2qRePwkys5JA", 2962, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Move Through Deck", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bkP0CymaLRYWaqI5lKDFzPA", 2947, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Movement Points", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "fvpwUdNk0OjrWOuSbojqg", 2048, new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local), "Pattern Building", new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local) },
                    { "bKVCPWt9UQ46scOSUeT8blQ", 2963, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Movement Template", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "boBSh2KO8SxmiHwazNBWHA", 2965, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Multiple Maps", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bfsNghNbpRiCFwWAB5HB0CQ", 2927, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Multiple-Lot Auction", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bs4g7zTBSTe2pb1JQzM5mA", 2851, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Narrative Choice / Paragraph", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b1GmMouPTQQWN1SpzKHrsMw", 2915, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Negotiation", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "4movnofOJEynkYs2wYjqyw", 2081, new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local), "Network and Route Building", new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local) },
                    { "bU7sVLYW1SqqrWVzB9vqqvg", 2846, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Once-Per-Game Abilities", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b2EYOQ68KSKCl9eHmxfomzw", 2844, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Order Counters", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bSHPD871RyqMv3Y66qi0w", 2911, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Ownership", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "TQrI6LyUo0KvmxHcXwBrA", 2055, new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local), "Paper-and-Pencil", new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local) },
                    { "bD4sajSxhSse2GDQfMuNMQ", 2958, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Moving Multiple Units", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bokr6QkwVSbSivmaBK7Jg", 2813, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Rondel", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bhbAu0Mr7TUOw61gCE84A", 2897, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Variable Set-up", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b2YaqemjYQGG9atFQWG6jwA", 2823, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Score-and-Reset Game", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "TF41WMb2lUiGBzH6wgjkg", 2663, new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local), "Time Track", new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local) },
                    { "baV6uEmdeQMyJoA6rOxALmA", 2939, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Track Movement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "S4E5J6MlWUSq8Vh1CaJcg", 2008, new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local), "Trading", new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local) },
                    { "bm1r17TsFQ2eCVaR1wTj80g", 2814, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Traitor Game", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "GrLbM4h4t0iAiCCY05cevA", 2009, new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local), "Trick-taking", new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local) },
                    { "bSewHdtrS2O9A7nVn2m4ig", 2888, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Tug of War", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bWzAuJLu4QWKYAuiBSL6Tug", 2827, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Turn Order: Auction", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bJOtX9FqgTwSbUherKVMMxg", 2829, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Turn Order: Claim Action", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bNmJUbyISLGLfxIscjvJw", 2830, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Turn Order: Pass Order", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "3ZnRRj8n4Ea2gCNL284Xog", 2002, new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local), "Tile Placement", new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local) },
                    { "bDwrCFNKzQfW11WUwviqb5A", 2828, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Turn Order: Progressive", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bDvkxkKWnRSuq82dj5iG3cA", 2833, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Turn Order: Role Order", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bzm4jMd0xTtyTamTSJXSUCQ", 2826, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Turn Order: Stat-Based", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "MOeif8Ihaky6JDtnk5EtTA", 2079, new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local), "Variable Phase Order", new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local) },
                    { "jitE5gfbGE6B0IoPKCeQ9A", 2015, new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local), "Variable Player Powers", new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local) },
                    { "bn6rWE9SICiGmzP5lVjGw", 2960, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Map Reduction", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bldomXUX1SNyvBAvkDSLMog", 2874, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Victory Points as a Resource", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "m9kXlLmnYUCAFSpqbzNQ", 2017, new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local), "Voting", new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local) },
                    { "Dafs8ysBIE0p5Vmlrn8Bw", 2082, new DateTime(2018, 11, 7, 9, 55, 11, 117, DateTimeKind.Local), "Worker Placement", new DateTime(2018, 11, 7, 9, 55, 11, 117, DateTimeKind.Local) },
                    { "bZbjtIzOPQz2THXdcr2wJ0g", 2935, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Worker Placement with Dice Workers", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bSeWSlgBQTYeAJtr0Tfv0A", 2985, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Turn Order: Random", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bU4oAb1ohS7iQrV68qy5MiA", 2822, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Scenario / Mission / Campaign Game", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bBJrjwDX6QoJU9LgjY16Bw", 2944, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Three Dimensional Movement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "Ylgw590l0mWpuZNtWGEug", 2019, new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local), "Team-Based Game", new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local) },
                    { "g1bPglsGaE7ppGT2dFaFji", 2016, new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local), "Secret Unit Deployment", new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local) },
                    { "buGL1TUsdQ6aPfgVUpRIT6A", 2926, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Selection Order Bid", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bhaL4r56SQSCT0crEVOrF9g", 2820, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Semi-Cooperative Game", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "P8F4Mf9n80S2e3GP9273VQ", 2004, new DateTime(2018, 11, 7, 9, 55, 11, 195, DateTimeKind.Local), "Set Collection", new DateTime(2018, 11, 7, 9, 55, 11, 195, DateTimeKind.Local) },
                    { "KixfebSmUaJep9i9umzg", 2070, new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local), "Simulation", new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local) },
                    { "1YGp8rmU8UWGXzcUstOSA", 2020, new DateTime(2019, 1, 5, 21, 1, 59, 443, DateTimeKind.Local), "Simultaneous Action Selection", new DateTime(2018, 11, 7, 9, 55, 11, 23, DateTimeKind.Local) },
                    { "MgBPVZj5dECHfqzcMFCtlA", 2038, new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local), "Singing", new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local) },
                    { "bi9PGAB6hRO2DDGzCZCu0Q", 2821, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Single Loser Game", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bzrWSGnjYTTekn8dFRMzmHQ", 3005, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Slide/Push", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "byIqp06JPT3y7pvkoPyWPSw", 2849, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Tech Trees / Tech Tracks", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bfDx4zlvRR3umTjeYkS4N6Q", 2819, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Solo / Solitaire Game", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bv94K7aqpSMW8TPAEGBXRA", 2940, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Square Grid", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b1ekRHvW8TbqBNL6lgN1NOg", 2988, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Stacking and Balancing", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bRnR0RfkQFSawLrXwZZyWg", 2853, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Stat Check Resolution", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bHIR3O7g0TZG9TKXPmc9pg", 2861, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Static Capture", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "vftsEwc9BkWOo41UWY4rQ", 2005, new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local), "Stock Holding", new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local) },
                    { "4qQFGbm2UuENUwdEKcWcw", 2027, new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local), "Storytelling", new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local) },
                    { "bTEhJsslTQYuNqWPeaKdUg", 2884, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Sudden Death Ending", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "wliYd1uZE6PHs4hydYRQ", 2686, new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local), "Take That", new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local) },
                    { "bbyOM43ESpuuyst5D2ymGA", 2866, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Targeted Clues", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "btWh2dodxQmmbMUs5kv1ssg", 2991, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Speed Matching", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bMxi7VIHQQOgHP9glFBfA", 2961, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Map Deformation", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "pY12pkYlEiW6qONTOKptw", 2023, new DateTime(2018, 11, 7, 9, 55, 11, 211, DateTimeKind.Local), "Cooperative Game", new DateTime(2018, 11, 7, 9, 55, 11, 211, DateTimeKind.Local) },
                    { "b6YCTI98MQSeNOrA9O2ozXg", 2955, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Mancala", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "eMVzQMnV6E2L1IM4VkLg1w", 2014, new DateTime(2018, 11, 7, 9, 55, 11, 117, DateTimeKind.Local), "Betting and Bluffing", new DateTime(2018, 11, 7, 9, 55, 11, 117, DateTimeKind.Local) },
                    { "bIdIZU0ESgmWMKCVeFquFA", 2957, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Bias", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bQJKL8okST6OJ70RWpW4Og", 2999, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Bingo", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bM5Ez83KgSGiT3MWeD8y7A", 2913, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Bribery", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "ZDMEy2S0EC1eBe9RiLLQ", 2018, new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local), "Campaign / Battle Card Driven", new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local) },
                    { "CSFgrrNnQE2lDdsyZPjKA", 2041, new DateTime(2018, 11, 7, 9, 55, 11, 117, DateTimeKind.Local), "Card Drafting", new DateTime(2018, 11, 7, 9, 55, 11, 117, DateTimeKind.Local) },
                    { "bemGAVLh5TiGPopalAC37yQ", 2857, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Card Play Conflict Resolution", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bKdY52Pa5T5OJiZzvpETYdg", 2887, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Catch the Leader", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bGlMhF1UaTR2MxYka9y1mQw", 2903, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Automatic Resource Growth", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bxDIisXo0Tf2FY2SIdinDQ", 2956, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Chaining", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bdfNkwkD7Q7eYVdQznSdjow", 2928, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Closed Economy Auction", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bdlzSJ9c3QKGHX4tSfPWUYA", 2841, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Command Cards", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "sWbM01KNDky1ToTNIC1XwA", 2013, new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local), "Commodity Speculation", new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local) },
                    { "bSzUpvtHSxKtgkBh6GW9bg", 2893, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Communication Limits", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bn6bpazzISo7UN7wHZQ", 2883, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Connections", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bvIetANFaQ9ixEcdmSQVucg", 2959, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Map Addition", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bvJfUg4N7SAyo9cfgUpkRA", 2912, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Contracts", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bZFQYRUA3TO6d85QnbYlS6w", 2933, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Worker Placement, Different Worker Types", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "rpkDTJEZUun2pol4iLZbA", 2057, new DateTime(2018, 11, 7, 9, 55, 11, 211, DateTimeKind.Local), "Chit-Pull System", new DateTime(2018, 11, 7, 9, 55, 11, 211, DateTimeKind.Local) },
                    { "3JsQrW5hOEuxdfat0tedxw", 2010, new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local), "Crayon Rail System", new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local) },
                    { "bbmilUObTTVmbvegz267puA", 2919, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Auction: Turn Order Until Pass", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bMCvPgmoQt2Ky7y9OW5w", 2923, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Auction: Once Around", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "3ejwGhTs7UKwuioSg8HflA", 2073, new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local), "Acting", new DateTime(2018, 11, 7, 9, 55, 11, 101, DateTimeKind.Local) },
                    { "b3t6vkGQtRjux6uy0geJeg", 2838, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Action Drafting", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "HdICHOq2gkSOiIK1HCTIA", 2001, new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local), "Action Points", new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local) },
                    { "uXGhXxFTfU6gHP7CDJ3BA", 2689, new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local), "Action Queue", new DateTime(2018, 11, 7, 9, 55, 11, 257, DateTimeKind.Local) },
                    { "b3qaB6R8SoiCaiEtG4CUtA", 2839, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Action Retrieval", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bfNOcvlZNTniYpY1km09A", 2834, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Action Timer", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bS2YkHDnMQJ3zkqhBySrA", 2840, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Action/Event", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "blWUMSuUKQ1aVnIKavUjDQ", 2847, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Advantage Token", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "biDDkRFa5RsqDrwS9oCM1Xg", 2920, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Auction: Sealed Bid", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b0RsDQvo0RmmnmQOS81uGQ", 2916, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Alliances", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "hcpXOKiOk6rHGKxo8waQ", 2046, new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local), "Area Movement", new DateTime(2018, 11, 7, 9, 55, 11, 132, DateTimeKind.Local) },
                    { "LGXgZFWYUaPQm5FT0JViw", 2021, new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local), "Area-Impulse", new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local) },
                    { "pLBEQqRkXUW6LBqwbTTpUQ", 2012, new DateTime(2018, 11, 7, 9, 55, 11, 195, DateTimeKind.Local), "Auction/Bidding", new DateTime(2018, 11, 7, 9, 55, 11, 195, DateTimeKind.Local) },
                    { "bFdLeNe4Sa6l6q9URlgYQ", 2930, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Auction: Dexterity", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bbTo9d6JwRkexjwtMFZhiBw", 2924, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Auction: Dutch", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bn95Rp8dhTsqLJ2CtAlgHg", 2932, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Auction: Dutch Priority", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bCh8ERR5bTlCUvaNW7fYkMQ", 2918, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Auction: English", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b0Ll9c6TNK9O3Lo9TVQw", 2931, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Auction: Fixed Placement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "srjNWUiwckOCkAWdS6B9A", 2080, new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local), "Area Majority / Influence", new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local) },
                    { "bFfxDW0BVTtyhHbx6zQ0MyA", 2854, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Critical Hits and Failures", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b9wYX4wSkSoecBBryi4w57Q", 2922, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Constrained Bidding", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bviVhrK0SD2HinhWtB86UQ", 3004, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Deck Construction", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bMjFkiJXrQ5mvu8WVPWOwag", 2889, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Highest-Lowest Scoring", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bfrkbfdjFR8GaF0TMpciYg", 3000, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Hot Potato", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b4LlN7NACQgKOqNDrPt9lQ", 2990, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Cube Tower", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bbmnUXuy2Riek4fqmTGBGwg", 2952, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Impulse Movement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bzHvSugfETVeYeK5ref4nw", 2902, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Income", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bQf3FzxXrQ9asET7fK6GMhA", 2914, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Increase Value of Unchosen Resources", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bLuK1J9NnRr6mNIxHf8hO5g", 3003, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Induction", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "blQ5NeSxGQzuFATwKabVx4w", 2837, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Interrupts", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bG7LExlwQ0qqZcCed1Nm0w", 2987, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Hidden Victory Points", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bbjnzAYjAReSvwRG8qICEg", 2910, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Investment", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b60ka97zrSmGHTgVrQa4Rw", 2886, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "King of the Hill", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bhVHGgWqQJ6pjDcqRiiFMQ", 2980, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Ladder Climbing", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bdzPhKNZHQC2hWWPN4tv5zg", 3001, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Layering", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bSjQ0x252QcWZtUsisDow", 2824, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Legacy Game", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "rRYdSiPcDkmE1BwMoWiGEA", 2039, new DateTime(2018, 11, 7, 9, 55, 11, 211, DateTimeKind.Local), "Line Drawing", new DateTime(2018, 11, 7, 9, 55, 11, 211, DateTimeKind.Local) },
                    { "bNk1UoShTb2pFgLyPdpLw", 2975, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Line of Sight", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bYC524XpS6qcQ6tanK3WMQ", 2904, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Loans", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bf0JhjPbR8qg7zX1l26Ig", 2836, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Lose a Turn", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b7NtTfYsITEmWR922SblQsw", 2871, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Kill Steal", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bzscX8nZ6SAqsnDbfxOJSdg", 2891, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Hidden Roles", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b6P6B5WKROaB4AdhGxgvw", 2906, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "I Cut, You Choose", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "JIkjHzX03M6NQcmsPg", 2026, new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local), "Hexagon Grid", new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local) },
                    { "ldK6C3C05ESxAedtASUkpg", 2664, new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local), "Deck, Bag, and Pool Building", new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local) },
                    { "bK3RDVOxREqzWgCwvh6eEg", 3002, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Deduction", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bANKVEOokSHWOAoNd8bMkQ", 2901, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Delayed Purchase", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "rsXC1rHKV0KM9ZRZdVICwg", 2072, new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local), "Dice Rolling", new DateTime(2018, 11, 7, 9, 55, 11, 226, DateTimeKind.Local) },
                    { "bSc2SvyQgmu34buCTyDnw", 2967, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Hidden Movement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bU4qz2BTTS6fiuDfz11qw", 2950, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Different Dice Movement", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bBu2g0f7USmCvHb2gUyeFsQ", 2984, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Drafting", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bA9OseczdS8mwu3e1ixurYg", 2882, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Elapsed Real Time Ending", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "nYIk3Fi6PkC40G0nZMYvQ", 2043, new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local), "Enclosure", new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local) },
                    { "bVlWkGYsmR2OmJbwOEvNaQg", 2856, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Die Icon Resolution", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bXii10t6QKOc2Z94srAWQ", 2850, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Events", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bYrBWrTxyQPOdZURSFQouQ", 2875, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "End Game Bonuses", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "OdHwJVx5qUmHZQRXxicN2w", 2040, new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local), "Hand Management", new DateTime(2018, 11, 7, 9, 55, 11, 179, DateTimeKind.Local) },
                    { "hPTA2RcvIkO1wl16ElDSRg", 2676, new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local), "Grid Movement", new DateTime(2018, 11, 7, 9, 55, 11, 164, DateTimeKind.Local) },
                    { "beMv5lcI4R4mDZPr197JUEg", 2978, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Grid Coverage", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bk4e2DPfTSYeKA7hvG4nfg", 2974, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Zone of Control", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bFIRgfejTpyaknGICRNwmg", 2843, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Follow", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "bKrWo1GqTRzqk5ACq02Gk6A", 2860, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Flicking", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "br84MLjIVQ97fBgAPVlqSw", 2885, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Finale Ending", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) },
                    { "b45gKO7VSSZrMB0vQIZU1A", 2864, new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local), "Force Commitment", new DateTime(2021, 2, 21, 1, 0, 0, 0, DateTimeKind.Local) }
                });

            // Seeds the shared game types. The Id values are uppercase words, and CloudId is a
            // separate integer column, so the readable Id and the CloudId number are two
            // independent ways to reach the same row. Unlike many category and mechanic rows,
            // every type row here has CreatedOn equal to UpdatedOn.
            migrationBuilder.InsertData(
                table: "_bg_Type",
                columns: new[] { "Id", "CloudId", "CreatedOn", "Name", "UpdatedOn" },
                values: new object[,]
                {
                    { "CUSTOMIZABLE", 4667, new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local), "Customizable games", new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local) },
                    { "WARGAMES", 4664, new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local), "Wargames", new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local) },
                    { "PARTY", 5498, new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local), "Party games", new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local) },
                    { "CHILDRENS", 4665, new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local), "Children's games", new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local) },
                    { "THEMATIC", 5496, new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local), "Thematic games", new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local) },
                    { "FAMILY", 5499, new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local), "Family games", new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local) },
                    { "ABSTRACT", 4666, new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local), "Abstract games", new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local) },
                    { "STRATEGY", 5497, new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local), "Strategy games", new DateTime(2019, 3, 26, 9, 0, 0, 500, DateTimeKind.Local) }
                });

            // This non-unique index lets the games of one collection be listed by reading only the
            // matching index entries. Many games share a CollectionId, so uniqueness here would
            // reject every game after the first in a collection.
            migrationBuilder.CreateIndex(
                name: "IX__bg_BoardGame_CollectionId",
                table: "_bg_BoardGame",
                column: "CollectionId");

            // Serves lookups of every link row that belongs to one game, whatever its LinkType or
            // LinkId.
            migrationBuilder.CreateIndex(
                name: "IX__bg_BoardGameLink_BoardGameId",
                table: "_bg_BoardGameLink",
                column: "BoardGameId");

            // A query that filters on BoardGameId and LinkType together can seek straight to the
            // matching range, for example all links of one type for one game. A query on
            // BoardGameId alone can also use this index through its leading column.
            migrationBuilder.CreateIndex(
                name: "IX__bg_BoardGameLink_BoardGameId_LinkType",
                table: "_bg_BoardGameLink",
                columns: new[] { "BoardGameId", "LinkType" });

            // This index adds LinkId as a third key column. Checking whether one game already has
            // one particular link of a given type becomes a single seek. Because the index is not
            // unique, it does not reject a second row holding the same three values.
            migrationBuilder.CreateIndex(
                name: "IX__bg_BoardGameLink_BoardGameId_LinkType_LinkId",
                table: "_bg_BoardGameLink",
                columns: new[] { "BoardGameId", "LinkType", "LinkId" });

            // This is a non-unique lookup by CloudId. Two categories with the same CloudId are
            // both accepted, and a query by CloudId may return more than one row.
            migrationBuilder.CreateIndex(
                name: "IX__bg_Category_CloudId",
                table: "_bg_Category",
                column: "CloudId");

            // This composite index over the band limits puts Min_x1000 first. A lookup such as
            // Min_x1000 <= 2750 AND Max_x1000 >= 2750 can seek on the first column and test the
            // second inside the index, then read Name only for the rows that pass.
            migrationBuilder.CreateIndex(
                name: "IX__bg_Complexity_Min_x1000_Max_x1000",
                table: "_bg_Complexity",
                columns: new[] { "Min_x1000", "Max_x1000" });

            // A lookup by level, such as DependencyLevel = 3, can seek directly through this
            // index. Being non-unique, it does not stop two rows from sharing a level.
            migrationBuilder.CreateIndex(
                name: "IX__bg_LanguageDependency_DependencyLevel",
                table: "_bg_LanguageDependency",
                column: "DependencyLevel");

            // This index plays the same role as the CloudId index on _bg_Category: a non-unique
            // lookup by the integer CloudId.
            migrationBuilder.CreateIndex(
                name: "IX__bg_Mechanic_CloudId",
                table: "_bg_Mechanic",
                column: "CloudId");

            // Serves "media of type T for game G" through both columns. Through its leading column
            // alone, it also serves "all media for game G".
            migrationBuilder.CreateIndex(
                name: "IX__bg_Media_BoardGameId_Type",
                table: "_bg_Media",
                columns: new[] { "BoardGameId", "Type" });

            // With PlayedGameId as the leading column, this index finds all sessions of one game.
            // PlayedGameTitle as the second column keeps the entries for one game id in title
            // order within the index. That includes sessions whose PlayedGameId is NULL, which are
            // grouped together and then ordered by their title text.
            migrationBuilder.CreateIndex(
                name: "IX__bg_PlaySession_PlayedGameId_PlayedGameTitle",
                table: "_bg_PlaySession",
                columns: new[] { "PlayedGameId", "PlayedGameTitle" });

            // Lists the players of one session by PlaySessionId. Each player row shows up under
            // exactly one PlaySessionId value, or under NULL.
            migrationBuilder.CreateIndex(
                name: "IX__bg_PlaySessionPlayer_PlaySessionId",
                table: "_bg_PlaySessionPlayer",
                column: "PlaySessionId");

            // Finds every player row that carries a given PlayerId, across all sessions. Rows that
            // record only a PlayerName and leave PlayerId NULL are grouped together under NULL.
            migrationBuilder.CreateIndex(
                name: "IX__bg_PlaySessionPlayer_PlayerId",
                table: "_bg_PlaySessionPlayer",
                column: "PlayerId");

            // This non-unique lookup by CloudId matches the indexes on _bg_Category and
            // _bg_Mechanic. The uppercase Id stays the key and is the only unique column.
            migrationBuilder.CreateIndex(
                name: "IX__bg_Type_CloudId",
                table: "_bg_Type",
                column: "CloudId");
        }

        /// <summary>
        /// Reverts Up by dropping all fifteen tables. Dropping a table also removes its indexes and
        /// its seeded rows, so Down needs no separate DropIndex or DeleteData calls. Any rows users
        /// have added to these tables are lost along with them. Once Down completes, EF Core
        /// removes this migration's id from its history, so Up can be applied again from scratch.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The tables are dropped in the same order they were created. That works because no
            // table is tied to another by a constraint, so none has to go before another.
            migrationBuilder.DropTable(
                "_bg_BoardGame");

            // _bg_BoardGameLink can be dropped after _bg_BoardGame without trouble, because its
            // BoardGameId is a plain column and not a constraint. Its three BoardGameId indexes go
            // with it.
            migrationBuilder.DropTable(
                "_bg_BoardGameLink");

            // Removes the shared categories together with their seed rows and the CloudId index;
            // running Up again inserts the same rows anew.
            migrationBuilder.DropTable(
                "_bg_Category");

            // Drops the per-user collections. The games that referred to them went with
            // _bg_BoardGame above.
            migrationBuilder.DropTable(
                "_bg_Collection");

            // Drops the complexity bands together with the composite index on Min_x1000 and
            // Max_x1000.
            migrationBuilder.DropTable(
                "_bg_Complexity");

            // Drops the per-user languages. This table had no index beyond its key.
            migrationBuilder.DropTable(
                "_bg_Language");

            // Drops the language dependency levels seeded by Up, along with the DependencyLevel
            // index.
            migrationBuilder.DropTable(
                "_bg_LanguageDependency");

            // Drops the per-user locations. Sessions that named them by LocationId were held in a
            // separate table.
            migrationBuilder.DropTable(
                "_bg_Location");

            // Drops the mechanics table, its seeded rows and its CloudId index.
            migrationBuilder.DropTable(
                "_bg_Mechanic");

            // Drops media rows together with the (BoardGameId, Type) index.
            migrationBuilder.DropTable(
                "_bg_Media");

            // Drops the per-user people that LoanedByPersonId referred to by value.
            migrationBuilder.DropTable(
                "_bg_Person");

            // Drops the sessions together with the (PlayedGameId, PlayedGameTitle) index.
            migrationBuilder.DropTable(
                "_bg_PlaySession");

            // Drops the session players along with both of their single-column indexes, on
            // PlaySessionId and PlayerId.
            migrationBuilder.DropTable(
                "_bg_PlaySessionPlayer");

            // Drops the per-user tags and their color settings.
            migrationBuilder.DropTable(
                "_bg_Tag");

            // This is the last drop; after it, none of the tables created by Up remain, including
            // the seeded type rows with their uppercase Ids.
            migrationBuilder.DropTable(
                "_bg_Type");
        }
    }
}
