-- The drink database, pDrinkMixer.sdf. The build makes it beside the .exe with sqlite3 when none is
-- there. Text compares without regard to case, as in SQL Server CE.
CREATE TABLE tblDrinkType (
	drinkId INTEGER PRIMARY KEY,
	drinkType TEXT COLLATE NOCASE NOT NULL
);

CREATE TABLE tblDrinks (
	id INTEGER PRIMARY KEY,
	drinkName TEXT COLLATE NOCASE NOT NULL,
	drinkType INTEGER NOT NULL REFERENCES tblDrinkType (drinkId),
	drinkglass TEXT COLLATE NOCASE NOT NULL,
	ing1 TEXT COLLATE NOCASE NOT NULL,
	ing2 TEXT COLLATE NOCASE NOT NULL,
	ing3 TEXT COLLATE NOCASE NOT NULL,
	ingredients TEXT COLLATE NOCASE NOT NULL,
	instructions TEXT COLLATE NOCASE NOT NULL,
	instructions2 TEXT COLLATE NOCASE NOT NULL,
	favorites TEXT COLLATE NOCASE NOT NULL
);

INSERT INTO tblDrinkType (drinkId, drinkType) VALUES (1, 'Cocktail');
INSERT INTO tblDrinkType (drinkId, drinkType) VALUES (2, 'Highball');
INSERT INTO tblDrinkType (drinkId, drinkType) VALUES (3, 'Lowball');
INSERT INTO tblDrinkType (drinkId, drinkType) VALUES (4, 'Shooter');

INSERT INTO tblDrinks (drinkName, drinkType, drinkglass, ing1, ing2, ing3, ingredients, instructions, instructions2, favorites) VALUES
('Cosmopolitan', 1, 'Cocktail Glass', 'Vodka', 'Triple Sec', 'Cranberry Juice', '1 1/2 oz vodka, 1 oz triple sec, 1/2 oz lime juice, 1/4 oz cranberry juice', 'Shake with ice and strain into the glass.', 'Blank', 'No'),
('Margarita', 1, 'Cocktail Glass', 'Tequila', 'Triple Sec', 'Lime Juice', '1 1/2 oz tequila, 1/2 oz triple sec, 1 oz lime juice, salt', 'Rub the rim with lime and dip it in salt. Shake with ice and strain into the glass.', 'Blank', 'No'),
('Martini', 1, 'Cocktail Glass', 'Gin', 'Vermouth', 'Olive', '2 oz gin, 1/2 oz dry vermouth, 1 olive', 'Stir with ice and strain into the glass. Garnish with the olive.', 'Blank', 'No'),
('Mojito', 2, 'Highball Glass', 'Rum', 'Mint', 'Lime', '2 oz white rum, 6 mint leaves, 1/2 lime, 2 tsp sugar, soda water', 'Muddle the mint, lime and sugar. Add the rum and ice. Top with soda water.', 'Blank', 'No'),
('Screwdriver', 2, 'Highball Glass', 'Vodka', 'Orange Juice', 'Blank', '2 oz vodka, 5 oz orange juice', 'Pour the vodka and orange juice over ice and stir.', 'Blank', 'No'),
('Gin and Tonic', 2, 'Highball Glass', 'Gin', 'Tonic Water', 'Lime', '2 oz gin, 5 oz tonic water, 1 lime wedge', 'Pour the gin and tonic over ice and add the lime.', 'Blank', 'No'),
('Planter''s Punch', 2, 'Hurricane Glass', 'Rum', 'Orange Juice', 'Grenadine', '2 oz dark rum, 2 oz orange juice, 1/2 oz lime juice, 1/4 oz grenadine', 'Shake with ice and pour into the glass.', 'Blank', 'No'),
('Old Fashioned', 3, 'Old Fashioned Glass', 'Bourbon', 'Bitters', 'Sugar', '2 oz bourbon, 2 dashes bitters, 1 sugar cube, orange peel', 'Muddle the sugar with the bitters, add the bourbon and ice, and stir.', 'Blank', 'No'),
('B-52', 4, 'Shot Glass', 'Kahlua', 'Irish Cream', 'Grand Marnier', '1/3 oz Kahlua, 1/3 oz Irish cream, 1/3 oz Grand Marnier', 'Layer into the glass in that order.', 'Blank', 'No');
